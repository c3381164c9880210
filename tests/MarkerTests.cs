/*
 * Tests the per-view scroll map, which keeps marked spans in numbered slots, and the tagger that
 * turns those spans into text markers. The first test calls the map's Update, AddSpan, SetSpans
 * and ClearSlot directly and counts the change events it raises. The second test builds a
 * HighlightTagger on a stub view and gets the same map from the view's properties, so spans added
 * to the map come back as tags, and they keep their text after an edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using VsEditorTools.Stubs;
using Xunit;

public class MarkerTests
{
    private const string Code = "int a = 1;\nint b = 2;\nint c = 3;\n";

    private static SnapshotSpan Span(ITextBuffer buffer, int start, int length)
    {
        return new SnapshotSpan(buffer.CurrentSnapshot, start, length);
    }

    [Fact]
    public void ScrollMapSlotsAddClearReplaceAndRaiseForTheWholeView()
    {
        StubTextBuffer buffer = new StubTextBuffer(Code, "CSharp");
        // The pasted-text markers' map: one slot, no scroll map kind.
        ScrollMapView map = new ScrollMapView(new StubTextView(buffer));
        List<Span> raised = new List<Span>();
        map.AddSpansChangedHandler((s, e) => raised.Add(e.Span.Span));

        // Update takes each span paired with a slot number; this map has one slot, so only the
        // pair for slot 0 (offset 11) is kept.
        map.Update(new List<Tuple<SnapshotSpan, int>>
        {
            Tuple.Create(Span(buffer, 11, 3), 0),
            // Levels beyond the slots are dropped.
            Tuple.Create(Span(buffer, 22, 3), 1),
            Tuple.Create(Span(buffer, 22, 3), -1),
        });
        map.AddSpan(0, Span(buffer, 15, 1));
        // AddSpan appends to the slot, so the order is 11 from Update and then 15.
        Assert.Equal(new[] { 11, 15 }, map.GetSpanLists()[0].Select(s => s.Start.Position));

        map.SetSpans(new List<SnapshotSpan> { Span(buffer, 4, 1) }, 0);
        Assert.Equal(4, map.GetSpanLists()[0].Single().Start.Position);
        map.ClearSlot(0);
        Assert.Empty(map.GetSpanLists()[0]);
        // Clearing an empty slot or one out of range changes nothing and raises nothing.
        map.ClearSlot(0);
        map.ClearSlot(1);
        map.AddSpan(-1, Span(buffer, 0, 1));

        // Update, AddSpan, SetSpans and the first ClearSlot make four changes, so there are four
        // events. Each event carries the whole snapshot span, 0 to 33, with three lines of 11
        // characters each.
        Assert.Equal(4, raised.Count);
        Assert.All(raised, s => Assert.Equal(new Span(0, Code.Length), s));
    }

    [Fact]
    public void MarkerTaggerTagsTheSlotSpansInsideTheRequestAfterEdits()
    {
        StubTextBuffer buffer = new StubTextBuffer(Code, "CSharp");
        StubTextView view = new StubTextView(buffer);
        HighlightTagger tagger = new HighlightTagger(view);
        int changes = 0;
        tagger.TagsChanged += (s, e) => changes++;

        // The tagger and the pasted-text markers share one provider per view.
        ScrollMapView provider = view.Properties.GetProperty<ScrollMapView>("CS14SuperCopyPasteMarkerSpansProvider");
        Assert.Empty(tagger.GetTags(new NormalizedSnapshotSpanCollection(Span(buffer, 0, Code.Length))));

        provider.AddSpan(0, Span(buffer, 4, 1));
        provider.AddSpan(0, Span(buffer, 15, 1));
        // Each AddSpan raises TagsChanged once.
        Assert.Equal(2, changes);

        // Only marked spans that meet the request are tagged, each once.
        NormalizedSnapshotSpanCollection firstLine = new NormalizedSnapshotSpanCollection(new[] { Span(buffer, 0, 3), Span(buffer, 4, 6) });
        // The request covers offsets 0–3 and 4–10, which is the first line without its gap. The
        // marker at 15 lies on the second line, outside the request, so only the marker at 4 is
        // tagged.
        ITagSpan<TextMarkerTag> tag = tagger.GetTags(firstLine).Single();
        Assert.Equal(new Span(4, 1), tag.Span.Span);
        Assert.Equal("CS14SuperCopyPaste", tag.Tag.Type);

        // After an edit above them, the markers follow their text.
        buffer.Insert(0, "// x\n");
        // The five inserted characters move the markers from 4 and 15 to 9 and 20.
        IEnumerable<ITagSpan<TextMarkerTag>> tags = tagger.GetTags(new NormalizedSnapshotSpanCollection(Span(buffer, 0, buffer.CurrentSnapshot.Length)));
        Assert.Equal(new[] { "a", "b" }, tags.Select(t => t.Span.GetText()));
        // A second tagger on the same view reads the same map. The request covers 0–20, and the
        // marker starting at 20 only touches its end, yet the test expects it to be tagged.
        Assert.Equal(2, new HighlightTagger(view).GetTags(new NormalizedSnapshotSpanCollection(Span(buffer, 0, 20))).Count());
    }
}
