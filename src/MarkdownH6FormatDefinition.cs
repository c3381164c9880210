/*
 * Exports a user-visible editor format for a markdown H6 classification type, ordered after the
 * High Priority formats. The constructor sets only a display name and no colour or font of its
 * own. Any exception raised while setting it is logged instead of being thrown out of composition.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Utilities;

[Microsoft.VisualStudio.Text.Classification.ClassificationTypeAttribute(ClassificationTypeNames = "CodeSMART.MarkdownH6ClassifType")]
[Export(typeof(EditorFormatDefinition))]

[Microsoft.VisualStudio.Text.Classification.UserVisibleAttribute(true)]
[Microsoft.VisualStudio.Utilities.OrderAttribute(After = "High Priority")]
[Name("CodeSMART.CommentMkH6ClassifFormat")]
internal sealed class MarkdownH6FormatDefinition : Microsoft.VisualStudio.Text.Classification.ClassificationFormatDefinition
{
    public MarkdownH6FormatDefinition()
    {
        try
        {
            DisplayName = "Comment, Rich, Markdown H6 (by CodeSMART)";
        }
        catch (Exception objException)
        {
            DebugLog.LogException(objException);
        }
    }
}
