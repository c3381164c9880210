using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// Marker tagger for copy/paste highlights
/// </summary>
internal sealed partial class HighlightTagger : MarkerTagger<ScrollMapView>, ITagger<TextMarkerTag>
{
  /// <summary>
  /// Initializes a new instance of the HighlightTagger class.
  /// </summary>
  /// <param name="textView">The text view.</param>
  public HighlightTagger(ITextView textView)
    : base(textView, "CS14SuperCopyPasteMarkerSpansProvider")
  {
  }
}
