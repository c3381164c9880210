/*
 * Exports through MEF a user-visible editor format for the CodeSMART.CommentHackClassifType
 * classification, ordered after High Priority, with a display name and a fully opaque foreground
 * color.
 */
using System.ComponentModel.Composition;
using System.Windows.Media;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentHackClassifType")]
[Name("CodeSMART.CommentHackClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class CommentHackFormat : ClassificationFormatDefinition
{
  public CommentHackFormat()
  {
    try
    {
      this.DisplayName = "Comment, Rich, Task HACK (by CodeSMART)";
      this.ForegroundColor = Color.FromArgb(255, 204, 0, 204);
    }
    catch (System.Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
