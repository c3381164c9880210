using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using SyvoRix.CodeSMART.Features.ScrollMap.UI;

/// <summary>
/// Marker spans of one text view, kept in numbered slots (one per marker level); the marker
/// taggers read the slots and redraw when the spans change.
/// </summary>
internal abstract class ScrollMapBase
{
    private readonly ITextView textView;
    private readonly ScrollMapKind kind;
    private readonly List<SnapshotSpan>[] spanLists;

    private event EventHandler<SnapshotSpanEventArgs> SpansChanged;

    protected ScrollMapBase(ITextView textView, int slotCount, ScrollMapKind kind)
    {
        this.textView = textView;
        this.kind = kind;
        spanLists = new List<SnapshotSpan>[Math.Max(1, slotCount)];
        for (int i = 0; i < spanLists.Length; i++)
            spanLists[i] = new List<SnapshotSpan>();
    }

    public ITextView GetTextView()
    {
        return textView;
    }

    public ScrollMapKind GetKind()
    {
        return kind;
    }

    public List<SnapshotSpan>[] GetSpanLists()
    {
        return spanLists;
    }

    public void AddSpansChangedHandler(EventHandler<SnapshotSpanEventArgs> handler)
    {
        SpansChanged += handler;
    }

    public void RemoveSpansChangedHandler(EventHandler<SnapshotSpanEventArgs> handler)
    {
        SpansChanged -= handler;
    }

    /// <summary>
    /// Removes the spans of one slot; a slot outside the range is ignored.
    /// </summary>
    public void ClearSlot(int slot)
    {
        if (slot < 0 || slot >= spanLists.Length || spanLists[slot].Count == 0)
            return;
        spanLists[slot].Clear();
        RaiseSpansChanged();
    }

    /// <summary>
    /// Replaces the spans of one slot.
    /// </summary>
    public void SetSpans(List<SnapshotSpan> spans, int slot)
    {
        if (slot < 0 || slot >= spanLists.Length)
            return;
        spanLists[slot].Clear();
        spanLists[slot].AddRange(spans);
        RaiseSpansChanged();
    }

    /// <summary>
    /// Adds each span to the slot paired with it; pairs naming a slot outside the range are
    /// dropped.
    /// </summary>
    public void Update(List<Tuple<SnapshotSpan, int>> spans)
    {
        foreach (Tuple<SnapshotSpan, int> span in spans)
        {
            if (span.Item2 >= 0 && span.Item2 < spanLists.Length)
                spanLists[span.Item2].Add(span.Item1);
        }
        RaiseSpansChanged();
    }

    /// <summary>
    /// Tells the listeners that the markers of the whole view may have changed.
    /// </summary>
    private void RaiseSpansChanged()
    {
        EventHandler<SnapshotSpanEventArgs> handler = SpansChanged;
        if (handler == null || textView == null)
            return;
        ITextSnapshot snapshot = textView.TextSnapshot;
        handler(this, new SnapshotSpanEventArgs(new SnapshotSpan(snapshot, 0, snapshot.Length)));
    }
}
