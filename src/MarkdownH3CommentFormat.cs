/*
 * Exports an editor format definition for the "CodeSMART.MarkdownH3ClassifType" classification. It
 * is shown to users under its display name and ordered after "High Priority".
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownH3ClassifType")]
[Name("CodeSMART.CommentMkH3ClassifFormat")]
[UserVisible(true)] [Order(After = "High Priority")]
internal sealed class MarkdownH3CommentFormat : ClassificationFormatDefinition
{
    public MarkdownH3CommentFormat()
    {
        // Only the display name is set; colours and font come from the base definition's defaults.
        try
        {
            DisplayName = "Comment, Rich, Markdown H3 (by CodeSMART)";
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }

    }
}
