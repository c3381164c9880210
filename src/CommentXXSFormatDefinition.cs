/*
 * Exports a MEF editor format definition for the "CodeSMART.CommentXXSClassifType" classification,
 * so text with that classification gets this format. It is shown to users and ordered after the
 * high-priority formats.
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;

[Name("CodeSMART.CommentXXSClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentXXSClassifType")]
internal sealed class CommentXXSFormatDefinition : ClassificationFormatDefinition
{
    public CommentXXSFormatDefinition()
    {
        try
        {
            this.DisplayName = "Comment, Rich, XXS (by CodeSMART)";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
