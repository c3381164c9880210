/*
 * Exports a hidden editor format that shows text of the markdown emphasis classification in
 * italics, ranked after the High Priority formats; an exception while setting the property is
 * logged, not thrown.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownEmphasisClassifType")]
[Order(After = "High Priority")]
[UserVisible(false)]
[Name("CodeSMART.CommentMkEmphasisClassifFormat")]
internal sealed class CommentEmphasisFormat : ClassificationFormatDefinition
{
    public CommentEmphasisFormat()
    {
        try
        {
            this.IsItalic = true;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
