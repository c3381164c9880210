/*
 * Tags a text view with text markers; the constructor passes the view and a fixed provider key to
 * the MarkerTagger base.
 */
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class ReviewMarkerSpansTagger : MarkerTagger<StringsReviewScrollMap>, ITagger<TextMarkerTag>
{
    public ReviewMarkerSpansTagger(ITextView view) : base(view, "CS14StringsReviewMarkerSpansProvider")
    {
    }
}
