/*
 * Defines an editor classification format, exported through MEF under the CodeSMART removed-code
 * classification type, that draws matching text in light gray with a strike-through of the same
 * color. It is user visible under its display name and ordered after high-priority formats. Any
 * failure while building the format is logged, leaving whatever properties were already set.
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;


/// <summary>
/// Format for removed code, shown gray and struck through
/// </summary>
[ClassificationType(ClassificationTypeNames = "CodeSMART.CommentRemovedClassifType")]
[Name("CodeSMART.CommentRemovedClassifFormat")]
[UserVisible(true)]
[Order(After = Priority.High)]
[Export(typeof(EditorFormatDefinition))]
internal sealed class RemovedCodeFormat :
  ClassificationFormatDefinition
{
    #region Public Constructor

    /// <summary>
    /// Standard class constructor.
    /// </summary>
    public RemovedCodeFormat()
    {
        try
        {
            DisplayName = "Comment, Rich, Removed code (by CodeSMART)";

            Color solColor = Color.FromArgb(255, 192, 192, 192);

            // Set basic format
            ForegroundColor = solColor;

            TextDecoration myStrikethrough = new TextDecoration();
            if (myStrikethrough != null)
            {
                myStrikethrough.Location = TextDecorationLocation.Strikethrough;
                // The strike-through pen reuses the foreground color, so the line and the text
                // match. FontRecommended makes the pen width of 1 scale with the font's
                // recommended thickness.
                myStrikethrough.Pen = new Pen(new SolidColorBrush(solColor), 1);
                myStrikethrough.PenThicknessUnit = TextDecorationUnit.FontRecommended;
                TextDecorations = new TextDecorationCollection();
                if (TextDecorations != null)
                {
                    TextDecorations.Add(myStrikethrough);
                }
            }

        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

}
