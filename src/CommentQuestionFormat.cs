/*
 * Exports the editor format for the classification type named in its attribute, listed under its
 * display name in Fonts and Colors. Its default foreground is opaque magenta.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using System.Windows.Media;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CodeSMART.CommentQuestionClassifFormat")]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentQuestionClassifType")]
[UserVisible(true)]
[Order(After = Priority.High)]
internal sealed class CommentQuestionFormat : ClassificationFormatDefinition
{
   public CommentQuestionFormat()
   {
      try
      {
         DisplayName = "Comment, Rich, Question (by CodeSMART)"; //this brief text is displayed in "Fonts and Colors" options page
         // FromArgb takes alpha first, so alpha 255 makes the color fully opaque.
         ForegroundColor = Color.FromArgb(255, 255, 0, 255);
      }
      catch (System.Exception ex)
      {
         DebugLog.LogException(ex);
      }
   }
}
