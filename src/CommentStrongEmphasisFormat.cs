/*
 * Exports a hidden editor format that shows text of the markdown strong emphasis classification in
 * bold, ranked after the High Priority formats; an exception while setting the property is logged,
 * not thrown.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownStrongEmphasisClassifType")]
[Order(After = "High Priority")]
[UserVisible(false)]
[Name("CodeSMART.CommentMkStrongEmphasisClassifFormat")]
internal sealed class CommentStrongEmphasisFormat : ClassificationFormatDefinition
{
    public CommentStrongEmphasisFormat()
    {
        try
        {
            this.IsBold = true;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
