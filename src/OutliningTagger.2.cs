using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class OutliningTagger : ITagger<IOutliningRegionTag>, IDisposable {
    /// <summary>
    /// The requested spans are ignored; every non-empty region is returned each time and the editor
    /// clips them.
    /// </summary>
    public IEnumerable<ITagSpan<IOutliningRegionTag>> GetTags(NormalizedSnapshotSpanCollection spans) {
        foreach (var region in collapsers)
            if (!region.Span().IsEmpty)
                yield return 
                new TagSpan<IOutliningRegionTag>
                (region.Span(), 
                new OutliningRegionTag(false, false, region.Name(), region.Label()));
    }
}
