/*
 * Exports an editor marker format under the given name. It fills markers with a frozen solid brush
 * of highlight color 1 at z-order 1. Errors during setup are logged.
 */
#region Using Directives

using System.ComponentModel.Composition;
using System.Windows.Media;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#endregion

/// <summary>
///   Defines a <see cref="MarkerFormatDefinition" /> extension for 'CS14StringsReview' categoryname.
/// </summary>
[Name("CS14StringsReview")]
[Export(typeof (EditorFormatDefinition))]
internal sealed class StringsReviewMarkerFormat : MarkerFormatDefinition
{
  public StringsReviewMarkerFormat()
  {
    try
    {
      this.ZOrder = 1;
      this.Fill = new SolidColorBrush(HighlightColors.GetHighlightColor(1));
      // A frozen brush can no longer change and can be used from any thread.
      this.Fill.Freeze();
    }
    catch (System.Exception e)
    {
      DebugLog.LogException(e);
    }
  }
}
