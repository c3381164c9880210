/*
 * Exported through MEF as a user-visible editor format for a Markdown H5 classification type,
 * ordered after high-priority formats. It sets only a display name, and no colors or font.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region Rich Comment Formats
[Export(typeof(EditorFormatDefinition))]
[UserVisible(true)]
[ClassificationType( ClassificationTypeNames = "CodeSMART.MarkdownH5ClassifType" )]
[Name( "CodeSMART.CommentMkH5ClassifFormat" )]
[Order( After = Priority.High )]
internal sealed class MarkdownH5CommentFormat : ClassificationFormatDefinition
{
    public MarkdownH5CommentFormat()
    {
        try
        {
            this.DisplayName = "Comment, Rich, Markdown H5 (by CodeSMART)";
        }
        catch ( Exception ex )
        {
            DebugLog.LogException( ex );
        }
    }
}
#endregion
