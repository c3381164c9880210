/*
 * Exports the editor format for the classification type named in its attribute, listed under its
 * display name in Fonts and Colors. It sets only the display name and no colors.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CodeSMART.CommentXSClassifFormat")]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentXSClassifType")]
[UserVisible(true)]
[Order(After = Priority.High)]
internal sealed class CommentXsFormatDefinition : ClassificationFormatDefinition
{
   public CommentXsFormatDefinition()
   {
      try
      {
         DisplayName = "Comment, Rich, XS (by CodeSMART)";
      }
      catch (System.Exception ex)
      {
         DebugLog.LogException(ex);
      }
   }
}
