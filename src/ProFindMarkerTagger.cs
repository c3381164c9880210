using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// Supplies ProFind text markers for ten levels, each with its own tag type.
/// </summary>
internal sealed class ProFindMarkerTagger : MarkerTagger<ProFindScrollMap>, ITagger<TextMarkerTag>
{
    /// <summary>
    /// Reads the find hits of the view from the provider the find marker controller fills.
    /// </summary>
    public ProFindMarkerTagger(ITextView view) : base(view, "CS14ProFindMarkerSpansProvider")
    {
    }

    public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans)
    {
        // Returns no tags when there is nothing to tag or no span source is available.
        if (spans == null || spans.Count == 0 || GetSpansProvider() == null)
        {
            yield break;
        }

        // Levels are zero-based. Each index must stay paired with its own tag type, or hits would
        // get the wrong format.
        List<TagSpan<DefaultLevelHighlighter>> level1 = GetMarkerTags<DefaultLevelHighlighter>(spans, 0);
        if (level1 != null)
        {
            foreach (TagSpan<DefaultLevelHighlighter> tag in level1)
            {
                yield return tag;
            }
        }

        // A null list for a level is skipped, so a level with no hits adds no tags.
        List<TagSpan<DefaultCommand>> level2 = GetMarkerTags<DefaultCommand>(spans, 1);
        if (level2 != null)
        {
            foreach (TagSpan<DefaultCommand> tag in level2)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindMarkerTagThree>> level3 = GetMarkerTags<ProFindMarkerTagThree>(spans, 2);
        if (level3 != null)
        {
            foreach (TagSpan<ProFindMarkerTagThree> tag in level3)
            {
                yield return tag;
            }
        }

        List<TagSpan<DefaultOptionsPage2>> level4 = GetMarkerTags<DefaultOptionsPage2>(spans, 3);
        if (level4 != null)
        {
            foreach (TagSpan<DefaultOptionsPage2> tag in level4)
            {
                yield return tag;
            }
        }

        List<TagSpan<FiveLevelMarkerFormat>> level5 = GetMarkerTags<FiveLevelMarkerFormat>(spans, 4);
        if (level5 != null)
        {
            foreach (TagSpan<FiveLevelMarkerFormat> tag in level5)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindLayerFormat>> level6 = GetMarkerTags<ProFindLayerFormat>(spans, 5);
        if (level6 != null)
        {
            foreach (TagSpan<ProFindLayerFormat> tag in level6)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindMarkerTagSeven>> level7 = GetMarkerTags<ProFindMarkerTagSeven>(spans, 6);
        if (level7 != null)
        {
            foreach (TagSpan<ProFindMarkerTagSeven> tag in level7)
            {
                yield return tag;
            }
        }

        List<TagSpan<TypeFormatItem>> level8 = GetMarkerTags<TypeFormatItem>(spans, 7);
        if (level8 != null)
        {
            foreach (TagSpan<TypeFormatItem> tag in level8)
            {
                yield return tag;
            }
        }

        List<TagSpan<ProFindMarkerTagNine>> level9 = GetMarkerTags<ProFindMarkerTagNine>(spans, 8);
        if (level9 != null)
        {
            foreach (TagSpan<ProFindMarkerTagNine> tag in level9)
            {
                yield return tag;
            }
        }

        // Index 9 is the last level, so ten levels in all.
        List<TagSpan<SizeTenFontScale>> level10 = GetMarkerTags<SizeTenFontScale>(spans, 9);
        if (level10 != null)
        {
            foreach (TagSpan<SizeTenFontScale> tag in level10)
            {
                yield return tag;
            }
        }
    }
}
