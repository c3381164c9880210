/*
 * Exports through MEF a user-visible editor format for the CodeSMART.MarkdownH4ClassifType
 * classification, ordered after High Priority.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CodeSMART.MarkdownH4ClassifType")]
[Name("CodeSMART.CommentMkH4ClassifFormat")]
[UserVisible(true)]
[Order(After = "High Priority")]
internal sealed class CommentMarkdownH4Format : ClassificationFormatDefinition
{
  public CommentMarkdownH4Format()
  {
    try
    {
      // Only the display name is set here; no colors or font properties are assigned in this
      // constructor.
      this.DisplayName = "Comment, Rich, Markdown H4 (by CodeSMART)";
    }
    catch (System.Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
