/*
 * Yields strings-review marker tags for the requested spans, reading one level, index 0, as
 * ReviewStringsTag through the base MarkerTagger.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class ReviewMarkerSpansTagger : MarkerTagger<StringsReviewScrollMap>, ITagger<TextMarkerTag>
{
    public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans)
    {
        if (spans == null || spans.Count == 0 || GetSpansProvider() == null)
        {
            yield break;
        }
        List<TagSpan<ReviewStringsTag>> reviewTags = GetMarkerTags<ReviewStringsTag>(spans, 0);
        // A null list from GetMarkerTags yields no tags.
        if (reviewTags != null)
        {
            foreach (TagSpan<ReviewStringsTag> tag in reviewTags)
            {
                yield return tag;
            }
        }
    }
}
