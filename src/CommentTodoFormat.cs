using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;

/// <summary>
/// Formatting of comment, rich comment and task TODO text.
/// It sets the text color only; the background is that of Visual Studio's editor.
/// </summary>
[Name("CodeSMART.CommentTodoClassifFormat")]
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentTodoClassifType")]
[UserVisible(true)] //This should be visible to the end user
[Order(After = "High Priority")] // High Priority
internal sealed class CommentTodoFormat : ClassificationFormatDefinition {
   /// <summary>
   /// Any failure is caught and logged so that constructing the MEF export does not throw.
   /// </summary>
   public CommentTodoFormat() {
      try {
         this.DisplayName = "Comment, Rich, Task TODO (by CodeSMART)"; //This string is visible to the end user
         // The colour is opaque ARGB (255, 204, 0, 0). No background is set, so the editor's own
         // background shows.
         this.ForegroundColor = System.Windows.Media.Color.FromArgb((byte)255, (byte)204, (byte)0, (byte)0);
      } catch (Exception ex) {
         DebugLog.LogException(ex);
      }
   }
}
