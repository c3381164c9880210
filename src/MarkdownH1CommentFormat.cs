/*
 * Registers the editor format for the rich Markdown H1 comment classification. Its display name is
 * what the Fonts and Colors list shows.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownH1ClassifType")]
[Name("CodeSMART.CommentMkH1ClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class MarkdownH1CommentFormat : ClassificationFormatDefinition
{
	public MarkdownH1CommentFormat()
	{
		try
		{
			this.DisplayName = "Comment, Rich, Markdown H1 (by CodeSMART)";
		}
		catch (Exception ex)
		{
			// If setting the name fails, the error is logged and the format keeps its defaults.
			DebugLog.LogException(ex);
		}
	}
}
