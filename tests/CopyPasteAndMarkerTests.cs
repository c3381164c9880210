using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using VsEditorTools.Stubs;
using Xunit;

public class CopyPasteAndMarkerTests
{
    private const string Code = "int a = 1;\nint b = 2;\nint c = 3;\n";

    private static SnapshotSpan Span(ITextBuffer buffer, int start, int length)
    {
        return new SnapshotSpan(buffer.CurrentSnapshot, start, length);
    }

    [Fact]
    public void HistoryKeepsEachTextOnceAndAtMostNineEntries()
    {
        RecentItemsHistory history = new RecentItemsHistory();
        for (int i = 1; i <= 10; i++)
        {
            history.AddToRecent("item" + i);
        }

        // The oldest entry went out at the tenth.
        Assert.Equal(9, history.Items.Count);
        Assert.DoesNotContain(history.Items, e => e.Text == "item1");

        // A text copied again moves to the top instead of standing twice; empty text is not kept.
        history.AddToRecent("item5");
        history.AddToRecent(string.Empty);
        history.AddToRecent(null);
        Assert.Equal(9, history.Items.Count);
        Assert.Equal("item5", history.Items[0].Text);
        Assert.Single(history.Items, e => e.Text == "item5");
        Assert.Equal("item10", history.Items[1].Text);
        // Keys are the positions from 1, renumbered after every change: the number key pressed
        // pastes the entry shown with that number.
        Assert.Equal(Enumerable.Range(1, 9), history.Items.Select(e => e.Key));
    }

    [Fact]
    public void FindMarkersUseTheFormatOfTheirLevel()
    {
        StubTextBuffer buffer = new StubTextBuffer(Code, "CSharp");
        StubTextView view = new StubTextView(buffer);
        ProFindMarkerTagger tagger = new ProFindMarkerTagger(view);
        ProFindScrollMap provider = view.Properties.GetProperty<ProFindScrollMap>("CS14ProFindMarkerSpansProvider");
        List<SnapshotSpan>[] levels = provider.GetSpanLists();
        Assert.Equal(10, levels.Length);

        // One hit per level, each on its own character of the text.
        for (int level = 0; level < 10; level++)
        {
            levels[level].Add(Span(buffer, level * 3, 1));
        }

        List<ITagSpan<TextMarkerTag>> tags = tagger.GetTags(new NormalizedSnapshotSpanCollection(Span(buffer, 0, Code.Length))).ToList();
        Assert.Equal(10, tags.Count);
        for (int level = 0; level < 10; level++)
        {
            ITagSpan<TextMarkerTag> tag = tags.Single(t => t.Span.Start.Position == level * 3);
            Assert.Equal("CS14ProFind" + (level + 1), tag.Tag.Type);
        }
    }

    [Fact]
    public void StringsReviewMarkersTagTheReviewedStringsInTheRequest()
    {
        StubTextBuffer buffer = new StubTextBuffer("var s = \"one\";\nvar t = \"two\";\n", "CSharp");
        StubTextView view = new StubTextView(buffer);
        ReviewMarkerSpansTagger tagger = new ReviewMarkerSpansTagger(view);
        StringsReviewScrollMap provider = view.Properties.GetProperty<StringsReviewScrollMap>("CS14StringsReviewMarkerSpansProvider");
        provider.GetSpanLists()[0].Add(Span(buffer, 8, 5));
        provider.GetSpanLists()[0].Add(Span(buffer, 23, 5));

        List<ITagSpan<TextMarkerTag>> tags = tagger.GetTags(new NormalizedSnapshotSpanCollection(Span(buffer, 15, 15))).ToList();
        Assert.Equal("\"two\"", tags.Single().Span.GetText());
        Assert.Equal("CS14StringsReview", tags.Single().Tag.Type);

        // An empty request gives no tags.
        Assert.Empty(tagger.GetTags(new NormalizedSnapshotSpanCollection()));
    }
}
