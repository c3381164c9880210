using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class OutliningTagger : ITagger<IOutliningRegionTag>, IDisposable {
    /// <summary>
    /// Every stored region is translated to the snapshot of the requested spans; regions that are
    /// empty there (their text was deleted) are skipped, and the editor clips the rest.
    /// </summary>
    public IEnumerable<ITagSpan<IOutliningRegionTag>> GetTags(NormalizedSnapshotSpanCollection spans) {
        if (spans.Count == 0)
            yield break;
        ITextSnapshot snapshot = spans[0].Snapshot;
        foreach (var region in collapsers.ToArray()) {
            if (region.Span.IsEmpty)
                continue;
            SnapshotSpan span = region.Span.TranslateTo(snapshot, SpanTrackingMode.EdgeExclusive);
            if (!span.IsEmpty)
                yield return 
                new TagSpan<IOutliningRegionTag>
                (span, 
                new OutliningRegionTag(false, false, region.Name, region.Label));
        }
    }
}
