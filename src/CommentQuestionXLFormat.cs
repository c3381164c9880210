/*
 * Exports through MEF a user-visible editor format for the CodeSMART.CommentQuestionXLClassifType
 * classification, ordered after High Priority; errors during construction are logged rather than
 * thrown.
 */
using System.ComponentModel.Composition;
using System.Windows.Media;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using Microsoft.CodeAnalysis.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using System;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentQuestionXLClassifType")]
[Name("CodeSMART.CommentQuestionXLClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class CommentQuestionXLFormat : ClassificationFormatDefinition
{
  public CommentQuestionXLFormat()
  {
    try
    {
      this.DisplayName = "Comment, Rich, Question XL (by CodeSMART)";

      // Alpha 255 makes the foreground fully opaque; no background is set in this constructor.
      this.ForegroundColor = Color.FromArgb(255, 255, 0, 255);
    }
    catch (System.Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
