/*
 * Exports through MEF a classification format that underlines text tagged with the
 * CodeSMART.MarkdownUnderlineClassifType classification type. It is not user-visible, so it is
 * absent from the editor's font and colour settings list. It is ordered after the High Priority
 * formats, and underlining is the only property it sets.
 */
using System;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

using System.Windows;

using System.Windows.Controls;


using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Projection;
using Microsoft.VisualStudio.Text.Adornments;

using System.ComponentModel.Composition;

[Microsoft.VisualStudio.Text.Classification.ClassificationTypeAttribute(ClassificationTypeNames = "CodeSMART.MarkdownUnderlineClassifType")]
[Microsoft.VisualStudio.Text.Classification.UserVisibleAttribute(false)]
[Microsoft.VisualStudio.Utilities.OrderAttribute(After = "High Priority")]
[Microsoft.VisualStudio.Utilities.NameAttribute("CodeSMART.CommentMkUnderlineClassifFormat")]
[Export(typeof(Microsoft.VisualStudio.Text.Classification.EditorFormatDefinition))]
sealed class MarkdownUnderlineFormat : Microsoft.VisualStudio.Text.Classification.ClassificationFormatDefinition
{
	public MarkdownUnderlineFormat()
	{
        try { 

		// Underline is the only decoration applied, and a failure here is logged instead of
		// stopping construction.
		this.TextDecorations = System.Windows.TextDecorations.Underline;

        } catch (System.Exception exc)
        {
            DebugLog.LogException(exc);
        }
    }
}
