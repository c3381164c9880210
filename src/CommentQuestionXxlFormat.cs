/*
 * Registers through MEF the display format for a named classification type: the name shown in the
 * editor's colour options and an opaque magenta foreground, ordered after "High Priority". Errors
 * while setting these properties are logged rather than thrown.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region CommentQuestionXxlFormat

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentQuestionXXLClassifType")]
[Name("CodeSMART.CommentQuestionXXLClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class CommentQuestionXxlFormat : ClassificationFormatDefinition
{
	public CommentQuestionXxlFormat()
	{
		try
		{
			DisplayName = "Comment, Rich, Question XXL (by CodeSMART)";
			ForegroundColor = Color.FromArgb(255, 255, 0, 255);
		}
		catch (Exception excCmn)
		{
			DebugLog.LogException(excCmn);
		}
	}
}

#endregion
