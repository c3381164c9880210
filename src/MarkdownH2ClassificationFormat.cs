/*
 * Exports the editor format for a Markdown H2 comment classification type and lists it in the
 * user's font and colour settings, ordered after high-priority formats. The constructor only sets
 * the display name and logs any failure.
 */
using System;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Language.StandardClassification;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownH2ClassifType")]
[Name("CodeSMART.CommentMkH2ClassifFormat")]
[UserVisible(true)]                 //This should be visible to the end user
[Order(After = "High Priority")]
internal sealed class MarkdownH2ClassificationFormat : ClassificationFormatDefinition
{
	public MarkdownH2ClassificationFormat()
	{
		try {
			DisplayName = "Comment, Rich, Markdown H2 (by CodeSMART)";
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}
}
