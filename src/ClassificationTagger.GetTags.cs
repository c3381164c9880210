/*
 * Supplies editor classification tags for one classification kind. GetTags asks the classification
 * provider for its spans of that kind in the requested snapshot, overlaps them with the requested
 * spans, and yields one tag of the tagger's classification type per overlapping span. Nothing is
 * yielded while the provider is missing, IsRefreshing() is false, or activation has expired.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class ClassificationTagger : ITagger<ClassificationTag>
{
    public IEnumerable<ITagSpan<ClassificationTag>> GetTags(NormalizedSnapshotSpanCollection spans)
    {
        if (classificationProvider == null || !classificationProvider.IsRefreshing() || spans == null || spans.Count == 0)
        {
            yield break;
        }
        if (PackageServices.Activation == ActivationState.Expired)
        {
            yield break;
        }
        // A normalized collection's spans share one snapshot, so the first span's snapshot serves
        // for the whole lookup.
        ITextSnapshot snapshot = spans[0].Snapshot;
        NormalizedSnapshotSpanCollection classifiedSpans = classificationProvider.GetSpansForKind(snapshot, classificationKind);
        NormalizedSnapshotSpanCollection overlap = null;
        try
        {
            // An exception here is logged and leaves overlap null, so no tags are yielded.
            overlap = NormalizedSnapshotSpanCollection.Overlap(spans, classifiedSpans);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
        if (overlap != null && overlap.Count > 0)
        {
            foreach (SnapshotSpan span in overlap)
            {
                TagSpan<ClassificationTag> tagSpan = null;
                // A failed tag construction skips only that span; later spans are still yielded.
                try
                {
                    tagSpan = new TagSpan<ClassificationTag>(span, new ClassificationTag(classificationType));
                }
                catch
                {
                }
                if (tagSpan != null)
                {
                    yield return tagSpan;
                }
            }
        }
    }
}
