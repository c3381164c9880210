/*
 * Supplies the editor's marker tags for copy-paste highlights. It yields nothing for a null or
 * empty request, or when GetSpansProvider returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.ComponentModelHost;

internal sealed partial class HighlightTagger :
  MarkerTagger<ScrollMapView>,
  ITagger<TextMarkerTag> {
  public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans) {
    if (spans == null || spans.Count == 0 || 
        GetSpansProvider() == null)
      yield break;

    // Only SuperCopyPasteMarkerTag tags are requested; a null result yields nothing.
    var tags = GetMarkerTags<SuperCopyPasteMarkerTag>(spans, 0);
    if (tags != null)
      foreach (var tag in tags)
        yield return tag;
  }
}
