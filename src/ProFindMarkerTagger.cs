/*
 * Produces text marker tags for up to ten find-highlight levels in one text view. The base
 * MarkerTagger is given the view and a provider name. GetTags returns nothing until
 * GetSpansProvider finds a provider. After that it asks GetMarkerTags for each level index from 0
 * to 9, each paired with its own tag type, and yields the results in level order.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed class ProFindMarkerTagger : MarkerTagger<ProFindScrollMap>, ITagger<TextMarkerTag>
{
    /// <summary>
    /// Reads the find hits of the view from the provider the find marker controller fills.
    /// </summary>
    public ProFindMarkerTagger(ITextView view) : base(view, "CS14ProFindMarkerSpansProvider")
    {
    }

    /// <summary>
    /// Each call queries every level again for the requested spans; nothing is cached here.
    /// </summary>
    public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans)
    {
        // An empty request or a missing provider ends the iterator before any GetMarkerTags call.
        if (spans == null || spans.Count == 0 || GetSpansProvider() == null)
        {
            yield break;
        }

        // Index 0 pairs with ProFindLevel1Tag, and each later block shifts both by one, so level N
        // reads index N-1; for example, level 4 reads index 3.
        List<TagSpan<ProFindLevel1Tag>> level1 = GetMarkerTags<ProFindLevel1Tag>(spans, 0);
        // A null list means this level has no tags; it is skipped and later levels still run.
        if (level1 != null)
        {
            foreach (TagSpan<ProFindLevel1Tag> tag in level1)
            {
                yield return tag;
            }
        }

        // Because this is an iterator, a consumer that stops early never triggers the
        // GetMarkerTags calls for later levels.
        List<TagSpan<ProFindLevel2Tag>> level2 = GetMarkerTags<ProFindLevel2Tag>(spans, 1);
        if (level2 != null)
        {
            foreach (TagSpan<ProFindLevel2Tag> tag in level2)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel3Tag>> level3 = GetMarkerTags<ProFindLevel3Tag>(spans, 2);
        if (level3 != null)
        {
            foreach (TagSpan<ProFindLevel3Tag> tag in level3)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel4Tag>> level4 = GetMarkerTags<ProFindLevel4Tag>(spans, 3);
        if (level4 != null)
        {
            foreach (TagSpan<ProFindLevel4Tag> tag in level4)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel5Tag>> level5 = GetMarkerTags<ProFindLevel5Tag>(spans, 4);
        if (level5 != null)
        {
            foreach (TagSpan<ProFindLevel5Tag> tag in level5)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel6Tag>> level6 = GetMarkerTags<ProFindLevel6Tag>(spans, 5);
        if (level6 != null)
        {
            foreach (TagSpan<ProFindLevel6Tag> tag in level6)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel7Tag>> level7 = GetMarkerTags<ProFindLevel7Tag>(spans, 6);
        if (level7 != null)
        {
            foreach (TagSpan<ProFindLevel7Tag> tag in level7)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel8Tag>> level8 = GetMarkerTags<ProFindLevel8Tag>(spans, 7);
        if (level8 != null)
        {
            foreach (TagSpan<ProFindLevel8Tag> tag in level8)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLevel9Tag>> level9 = GetMarkerTags<ProFindLevel9Tag>(spans, 8);
        if (level9 != null)
        {
            foreach (TagSpan<ProFindLevel9Tag> tag in level9)
            {
                yield return tag;
            }
        }

        // Index 9 is the highest index requested; adding a level needs another tag type and
        // another block like this one.
        List<TagSpan<ProFindLevel10Tag>> level10 = GetMarkerTags<ProFindLevel10Tag>(spans, 9);
        if (level10 != null)
        {
            foreach (TagSpan<ProFindLevel10Tag> tag in level10)
            {
                yield return tag;
            }
        }
    }
}
