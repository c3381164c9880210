using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.TextManager.Interop;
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

    /// <summary>
    /// The package's command filter keeps typed digits from the document only in the view whose
    /// copy/paste panel shows its expanded list (the overlay that turns the marker on and off
    /// holds a WPF window, which Mono can't load).
    /// </summary>
    [Fact]
    public void DigitsGoToTheHistoryOnlyInTheViewWhoseListIsExpanded()
    {
        PackageCommandFilter filter = new PackageCommandFilter();
        ViewChain expanded = new ViewChain();
        ViewChain other = new ViewChain();
        filter.AddTo(expanded.View);
        filter.AddTo(other.View);
        filter.MarkerOn(expanded.View, true);

        Type(expanded, '2');
        Type(expanded, 'a');
        Type(other, '2');
        Assert.Equal("a", expanded.Typed);
        Assert.Equal("2", other.Typed);

        // Collapsed or hidden again: the digit is typed.
        filter.MarkerOn(expanded.View, false);
        Type(expanded, '3');
        Assert.Equal("a3", expanded.Typed);
    }

    private static void Type(ViewChain chain, char typed)
    {
        IntPtr variant = Marshal.AllocCoTaskMem(16);
        Marshal.GetNativeVariantForObject((ushort)typed, variant);
        Guid group = VSConstants.VSStd2K;
        Assert.Equal(VSConstants.S_OK, chain.Filter.Exec(ref group, (uint)VSConstants.VSStd2KCmdID.TYPECHAR, 0, variant, IntPtr.Zero));
        Marshal.FreeCoTaskMem(variant);
    }

    /// <summary>
    /// A document view's command chain: it takes the filter put in front of it and keeps the
    /// characters that reach the document.
    /// </summary>
    private sealed class ViewChain : RealProxy, IOleCommandTarget
    {
        public ViewChain() : base(typeof(IVsTextView))
        {
        }

        public IOleCommandTarget Filter { get; private set; }

        public string Typed { get; private set; } = string.Empty;

        public IVsTextView View
        {
            get { return (IVsTextView)GetTransparentProxy(); }
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (call.MethodName == "AddCommandFilter")
            {
                Filter = (IOleCommandTarget)call.Args[0];
                return new ReturnMessage(VSConstants.S_OK, new object[] { Filter, this }, 2, call.LogicalCallContext, call);
            }
            object answer = call.MethodName == "GetHashCode" ? RuntimeHelpers.GetHashCode(this) : (object)(RemotingServices.GetRealProxy(call.Args[0]) == this);
            return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
        }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            Typed += (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
            return VSConstants.S_OK;
        }

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            return VSConstants.S_OK;
        }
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
