/*
 * Supplies the editor's text marker tags by joining the tags of six color kinds in a fixed order:
 * cyan, green, magenta, yellow, red, then gray. Nothing is yielded when there is no highlighter,
 * when the request has no spans, or when package activation is disabled. A null result from
 * GetTagsOfKind counts as no tags for that kind.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Projection;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.TextManager.Interop; 
using Microsoft.VisualStudio.Utilities;
using Microsoft.CodeAnalysis.Text;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.ComponentModelHost;

internal sealed partial class CodeMarkerTagger :ITagger<TextMarkerTag> {       
    public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans) { 
        // The check runs when enumeration starts, before any color lookup, so an empty request
        // costs nothing.
        if(highlighter == null || spans.Count == 0)
            yield break;
           
        // A disabled state suppresses every color at once.
        if (PackageServices.Activation == ActivationState.Disabled)
            yield break;

        // Because this is an iterator, each later color's lookup runs only after the caller has
        // consumed the colors before it.
        var cyanTags = GetTagsOfKind<CyanMarkerTag>(spans, MarkerKind.Cyan);
        // A null result is skipped rather than enumerated.
        if (cyanTags != null)
            foreach(var span in cyanTags)
                yield return span;
        var greenTags = GetTagsOfKind<GreenMarkerTag>(spans, MarkerKind.Green);
        if (greenTags != null)
            foreach(var span in greenTags)
                yield return span;
        var magentaTags = GetTagsOfKind<MagentaMarkerTag>(spans, MarkerKind.Magenta);
        if (magentaTags != null)
            foreach(var span in magentaTags)
                yield return span;
        var yellowTags = GetTagsOfKind<YellowMarkerTag>(spans, MarkerKind.Yellow);
        if (yellowTags != null)
            foreach(var span in yellowTags)
                yield return span;
        var redTags = GetTagsOfKind<RedMarkerTag>(spans, MarkerKind.Red);
        if (redTags != null)
            foreach(var span in redTags)
                yield return span;
        var grayTags = GetTagsOfKind<GrayMarkerTag>(spans, MarkerKind.Gray);
        if (grayTags != null)
            foreach(var span in grayTags)
                yield return span;
    }
}
