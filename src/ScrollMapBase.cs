using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using SyvoRix.CodeSMART.Features.ScrollMap.UI;

/// <summary>
/// Marker spans of one text view, kept in numbered slots (one per marker level); the marker
/// taggers read the slots and redraw when the spans change. Unless the kind is None, the spans
/// of all slots are also shown on the view's scroll map under that kind.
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
        spanLists = new List<SnapshotSpan>[slotCount];
        for (int i = 0; i < spanLists.Length; i++)
            spanLists[i] = new List<SnapshotSpan>();
    }

    public List<SnapshotSpan>[] GetSpanLists()
    {
        return spanLists;
    }

    public void AddSpansChangedHandler(EventHandler<SnapshotSpanEventArgs> handler)
    {
        SpansChanged += handler;
    }

    /// <summary>
    /// Adds one span to a slot; a slot outside the range is ignored.
    /// </summary>
    public void AddSpan(int slot, SnapshotSpan span)
    {
        if (slot < 0 || slot >= spanLists.Length)
            return;
        spanLists[slot].Add(span);
        MirrorToScrollMap(new List<SnapshotSpan> { span });
        RaiseSpansChanged();
    }

    /// <summary>
    /// Removes the spans of one slot; a slot outside the range is ignored.
    /// </summary>
    public void ClearSlot(int slot)
    {
        if (slot < 0 || slot >= spanLists.Length || spanLists[slot].Count == 0)
            return;
        spanLists[slot].Clear();
        MirrorToScrollMap(null);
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
        MirrorToScrollMap(null);
        RaiseSpansChanged();
    }

    /// <summary>
    /// Adds each span to the slot paired with it; pairs naming a slot outside the range are
    /// dropped.
    /// </summary>
    public void Update(List<Tuple<SnapshotSpan, int>> spans)
    {
        List<SnapshotSpan> added = new List<SnapshotSpan>();
        foreach (Tuple<SnapshotSpan, int> span in spans)
        {
            if (span.Item2 >= 0 && span.Item2 < spanLists.Length)
            {
                spanLists[span.Item2].Add(span.Item1);
                added.Add(span.Item1);
            }
        }
        MirrorToScrollMap(added);
        RaiseSpansChanged();
    }

    /// <summary>
    /// Shows a change on the view's scroll map, unless the kind is None: added spans are added
    /// to it; a null list (spans were removed) replaces its spans of this kind with those of all
    /// slots.
    /// </summary>
    private void MirrorToScrollMap(List<SnapshotSpan> added)
    {
        if (kind == ScrollMapKind.None || textView == null)
            return;
        try
        {
            UpdateScrollMap(added);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void UpdateScrollMap(List<SnapshotSpan> added)
    {
        MarkerScrollMapMargin scrollMap = ScrollMapAccess.GetScrollMap(textView);
        if (scrollMap == null)
            return;
        if (added != null)
        {
            if (added.Count > 0)
                scrollMap.AddSpans(added, kind);
            return;
        }
        List<SnapshotSpan> all = new List<SnapshotSpan>();
        foreach (List<SnapshotSpan> slot in spanLists)
            all.AddRange(slot);
        scrollMap.ClearSpans(kind);
        if (all.Count > 0)
            scrollMap.AddSpans(all, kind);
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
