/*
 * Gives text of the Markdown strikethrough classification a strikethrough decoration. It is not
 * user-visible, so it stays out of the Fonts and Colors list.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownStrikethroughClassifType")]
[Name("CodeSMART.CommentMkStrikethroughClassifFormat")]
[UserVisible(false)]
[Order(After = "High Priority")]
internal sealed class MarkdownStrikethroughFormat : ClassificationFormatDefinition
{
	public MarkdownStrikethroughFormat()
	{
		try
		{
			this.TextDecorations = System.Windows.TextDecorations.Strikethrough;
		}
		catch (Exception ex)
		{
			// A failure is logged, and the text is then drawn without the line.
			DebugLog.LogException(ex);
		}
	}
}
