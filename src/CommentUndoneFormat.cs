/*
 * Exported through MEF as an editor format, it gives text of the named classification type a
 * user-visible display name and foreground colour, ordered after high-priority formats.
 */
using Microsoft.VisualStudio.Text.Classification;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using System.Windows.Media;
using System;

#region Classification - UNDONE.

/// <summary>
/// Classify as a (Undone) Comment.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentUndoneClassifType")]
[Name("CodeSMART.CommentUndoneClassifFormat")]
[UserVisible(true)]
[Order(After = Priority.High)]
internal sealed class CommentUndoneFormat : ClassificationFormatDefinition
{
    /// <summary>
    /// Ctor.
    /// </summary>
    public CommentUndoneFormat()
    {
        try
        {
            DisplayName = "Comment, Rich, Task UNDONE (by CodeSMART)";
            // Alpha 255 makes the colour fully opaque; red and green at 204 with blue at 0 give a
            // dark yellow.
            ForegroundColor = Color.FromArgb(255, 204, 204, 0);
        }
        catch (Exception ex)
        {
            // A failure here is logged and not rethrown, so construction still completes.
            DebugLog.LogException(ex);
        }
    }        
}
#endregion
