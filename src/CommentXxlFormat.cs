/*
 * Gives the XXL rich-comment classification type a user-visible entry in the editor's Fonts and
 * Colors list, ordered after high-priority formats so that its look takes precedence.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentXXLClassifType")]
[Name("CodeSMART.CommentXXLClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class CommentXxlFormat : ClassificationFormatDefinition
{
	public CommentXxlFormat()
	{
		try
		{
			this.DisplayName = "Comment, Rich, XXL (by CodeSMART)";
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
}
