/*
 * Scroll map over the given text view, created with the None map kind.
 */
using Microsoft.VisualStudio.Text.Editor;

internal sealed class ScrollMapView : ScrollMapBase
{
  public ScrollMapView(ITextView e)
    : base(e, 1, SyvoRix.CodeSMART.Features.ScrollMap.UI.ScrollMapKind.None)
  {
  }
}
