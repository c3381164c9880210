/*
 * Exported through MEF as a user-visible editor format for one classification type, ordered after
 * high-priority formats, with an opaque pure red foreground. Any exception thrown while setting it
 * up is logged instead of propagating.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region Rich Comment Formats

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentImportantXLClassifType")]
[Name("CodeSMART.CommentImportantXLClassifFormat")]
[UserVisible(true)]
[Order(After = Priority.High)]
internal sealed class CommentImportantXlFormat : ClassificationFormatDefinition
{
    public CommentImportantXlFormat()
    {
        try
        {
            this.DisplayName = "Comment, Rich, Important XL (by CodeSMART)";
            this.ForegroundColor = Color.FromArgb(255, 255, 0, 0);
        }
        catch ( Exception ex )
        {
            DebugLog.LogException( ex );
        }
    }
}

#endregion
