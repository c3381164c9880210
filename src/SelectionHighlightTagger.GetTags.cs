/*
 * Turns the tagger's highlightedSpans into classification tags covering the parts of the requested
 * spans that lie inside them.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class SelectionHighlightTagger : ITagger<ClassificationTag>
{
    public IEnumerable<ITagSpan<ClassificationTag>> GetTags(NormalizedSnapshotSpanCollection spans)
    {
        // Checking Count here also keeps the highlightedSpans[0] access below in range.
        if (spans == null || spans.Count == 0 || highlightedSpans.Count == 0)
        {
            yield break;
        }
        if (PackageServices.Activation == ActivationState.Expired)
        {
            yield break;
        }
        // Requested spans may belong to another snapshot, so each is translated to the highlights'
        // snapshot before intersecting, because the intersection needs a single snapshot.
        ITextSnapshot snapshot = highlightedSpans[0].Snapshot;
        spans = new NormalizedSnapshotSpanCollection(spans.Select(span => span.TranslateTo(snapshot, SpanTrackingMode.EdgeExclusive)));
        foreach (SnapshotSpan span in NormalizedSnapshotSpanCollection.Intersection(highlightedSpans, spans))
        {
            yield return new TagSpan<ClassificationTag>(span, new ClassificationTag(classificationType));
        }
    }
}
