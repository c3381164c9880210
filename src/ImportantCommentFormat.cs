/*
 * Exports a user-visible editor format for a classification type of important comments, ordered
 * after the High Priority formats. Its constructor sets a display name and an opaque red
 * foreground. Any exception there is logged instead of being thrown, so composing the format does
 * not fail on it.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;
using System.Windows.Media;

[Microsoft.VisualStudio.Text.Classification.ClassificationTypeAttribute(ClassificationTypeNames = "CodeSMART.CommentImportantXXLClassifType")]
[Export(typeof(Microsoft.VisualStudio.Text.Classification.EditorFormatDefinition))]
[Microsoft.VisualStudio.Text.Classification.UserVisibleAttribute(true)]
[Microsoft.VisualStudio.Utilities.OrderAttribute(After = "High Priority")]
[Name("CodeSMART.CommentImportantXXLClassifFormat")]
internal sealed class ImportantCommentFormat : Microsoft.VisualStudio.Text.Classification.ClassificationFormatDefinition
{
	public ImportantCommentFormat()
	{
		try
		{
			DisplayName = "Comment, Rich, Important XXL (by CodeSMART)";
			ForegroundColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, 0);
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
}
