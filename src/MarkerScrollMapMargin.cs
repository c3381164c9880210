using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using SyvoRix.CodeSMART.Features.ScrollMap.UI;
using Microsoft.VisualStudio.Text.Outlining;
using App.CodeMap;
#pragma warning disable 1591

internal sealed class MarkerScrollMapMargin : ITextViewMargin, IWpfTextViewMargin
{
    private App.CodeMap.ScrollMapView scrollMapView;
    private IWpfTextViewHost viewHost;
    private ITextBuffer _buffer;
    private int _numKinds;
    private List<SnapshotSpan>[] _spans;
    private NormalizedSnapshotSpanCollection[] _NormalizedSpanCollections;
    private string[] _marginKindNames;

    private IOutliningManager _outliningManager;
    private IVerticalScrollBar _scrollBar;

    public MarkerScrollMapMargin(IWpfTextViewHost wpfTextViewHost, IOutliningManager om)
    {
        try
        {
            //  Basic checks
            if (wpfTextViewHost == null) return;

            viewHost = wpfTextViewHost;
            _buffer = this.viewHost.TextView.TextBuffer;
            if (_buffer == null) return;

            this._outliningManager = om;

            //  Initialize data structures
            _numKinds = System.Enum.GetNames(typeof(ScrollMapKind)).Length-1;
            _spans = new List<SnapshotSpan>[_numKinds];
            _NormalizedSpanCollections = new NormalizedSnapshotSpanCollection[_numKinds];
            for (int i = 0; i < _numKinds; i++)
            {
                _spans[i] = new List<SnapshotSpan>();
                _NormalizedSpanCollections[i] = new NormalizedSnapshotSpanCollection();
            }
            _marginKindNames = new string[] { "SuperFind item", "Spellist item", "Strings Review item", "code highlight" };

            //  Recreational events init
            RegisterRecreationalEvents();

            scrollMapView = new App.CodeMap.ScrollMapView();
            scrollMapView.AddSpanClicked(OnSelectionChangeRequest);
        }
        catch (Exception e) { DebugLog.LogException(e); }
    }

    /// <summary>
    /// We listen to several events dictated by the domain in order to sync ourselves with the view, which is the only thing that doesn't depend 
    /// on active interaction with the user (e.g. a command)
    /// </summary>
    private void RegisterRecreationalEvents()
    {
        viewHost.TextView.ViewportHeightChanged += viewHost_ViewportHeightChanged;

        if (_outliningManager != null)
        {
            _outliningManager.RegionsCollapsed += _outliningManager_RegionsCollapsed;
            _outliningManager.RegionsExpanded += _outliningManager_RegionsExpanded;
        }
    }

    /// <summary>
    /// Removes the event handlers.
    /// </summary>
    private void RemoveRecreationalEvents()
    {
        try
        {
            viewHost.TextView.ViewportHeightChanged -= viewHost_ViewportHeightChanged;
            if (_outliningManager != null)
            {
                _outliningManager.RegionsCollapsed -= _outliningManager_RegionsCollapsed;
                _outliningManager.RegionsExpanded -= _outliningManager_RegionsExpanded;
            }
        }
        catch { }
    }

    /// <summary>
    /// Gets the vertical scroll bar, if not already available
    /// </summary>
    /// <returns>True if the bar is available, false otherwise</returns>
    private bool GetVerticalScrollBar()
    {
        if (this._scrollBar == null)
        {
            try
            {
                this._scrollBar = (IVerticalScrollBar)this.viewHost.GetTextViewMargin(PredefinedMarginNames.VerticalScrollBar);
            }
            catch { }
            if (this._scrollBar == null)
            {
                DebugLog.LogMessage("ScrollMap, could not get vertical scroll bar, exiting");
                return false;
            }
        }
        return this._scrollBar != null;
    }

    /// <summary>
    /// Handles changes in viewport size, we need to recalculate and redraw ticks
    /// </summary>
    void viewHost_ViewportHeightChanged(object sender, EventArgs e)
    {
        try
        {
            RedrawCalculateTicks();
        }
        catch(Exception ex) { DebugLog.LogException(ex); }
    }

    /// <summary>
    /// Handles the regions expanded event, we need to recalculate and redraw ticks
    /// </summary>
    void _outliningManager_RegionsExpanded(object sender, RegionsExpandedEventArgs e)
    {
        try
        {
            RedrawCalculateTicks();
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    /// <summary>
    /// Handles the region collapesd event, we need to recalculate and redraw ticks
    /// </summary>
    void _outliningManager_RegionsCollapsed(object sender, RegionsCollapsedEventArgs e)
    {
        try
        {
            RedrawCalculateTicks();
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    /// <summary>
    /// Helper method which does the actual recalculation of ticks, and issues a request to the UI
    /// We separate the calculation step from the drawing step because less lookups to the vertical
    /// scroll bar are needed
    /// </summary>
    private void RedrawCalculateTicks()
    {
        if (scrollMapView == null) return;

        if (!GetVerticalScrollBar()) return;

        scrollMapView.ClearMarkers();

        //  First we calculate the normalized spans so we don't lose margin source positioning information
        for (int i = 0; i < _numKinds; i++)
            if (PartialReclassifySpansToNormalizedSpans(_spans[i], ref _NormalizedSpanCollections[i]))
                PartialRedrawTicks((ScrollMapKind)i, _NormalizedSpanCollections[i]);
    }

    /// <summary>
    /// We use this method to transform the stored spans into current normalized collection, to then redraw from them.
    /// This method is useful in doing a partial redraw so that we don't break positioning and similar due to code scrolling or editing
    /// </summary>
    /// <param name="uns">the stored spans of the margin to be reclassified/redrawn</param>
    /// <param name="rr">after the method finishes, contains the NormalizedSnapshotSpanCollection to be redrawn</param>
    private bool PartialReclassifySpansToNormalizedSpans(List<SnapshotSpan> uns, ref NormalizedSnapshotSpanCollection rr)
    {
        SnapshotHolder r = new SnapshotHolder();

        r.snapshot = _buffer.CurrentSnapshot;

        if (uns == null || rr == default(NormalizedSnapshotSpanCollection))
            return false;

        NormalizedSnapshotSpanCollection newItems = null;
        List<Span> s = new List<Span>();
        foreach (SnapshotSpan span in uns)
        {
            SnapshotSpan x = span.TranslateTo(r.snapshot, SpanTrackingMode.EdgeExclusive);
            s.Add(x.Span);
        }
        try
        {
            newItems = new NormalizedSnapshotSpanCollection(r.snapshot, s);
        }
        catch { }

        try
        {
            rr = new NormalizedSnapshotSpanCollection(from n in rr select (n.TranslateTo(r.snapshot, SpanTrackingMode.EdgeInclusive)));
        }
        catch { return false; }

        if (newItems != null)
        {
            try
            {
                rr = NormalizedSnapshotSpanCollection.Union(rr, newItems);
            }
            catch { return false; }
            uns.Clear();
        }

        return true;
    }

    private sealed class SnapshotHolder
    {
        public ITextSnapshot snapshot;
    }

    /// <summary>
    /// This part of the code draws items in the view
    /// </summary>
    /// <param name="kind">The kind of item to render (and thus which past queue to reproduce)</param>
    /// <param name="NormalizedSpanCollection">The normalized results which need to be drawn</param>
    private void PartialRedrawTicks(ScrollMapKind kind, NormalizedSnapshotSpanCollection NormalizedSpanCollection)
    {
        if (NormalizedSpanCollection != default(NormalizedSnapshotSpanCollection))
        {
            foreach (SnapshotSpan i in NormalizedSpanCollection)
            {
                double uY = -1, lY = -1;
                try
                {
                    uY = _scrollBar.GetYCoordinateOfBufferPosition(i.Start);
                }
                catch { }
                try
                {
                    lY = _scrollBar.GetYCoordinateOfBufferPosition(i.End);
                }
                catch { }
                string text = i.GetText();
                if (text.Length > 35)
                    text = text.Substring(0, 35) + "...";
                if (uY != -1 && lY != -1)
                    scrollMapView.AddMarker(uY, lY, _buffer.CurrentSnapshot.CreateTrackingSpan(i.Span, SpanTrackingMode.EdgeExclusive), kind, text, _marginKindNames[(int)kind]);
            }
        }
    }

    private void OnSelectionChangeRequest(object sender, App.CodeMap.ScrollMapView.SpanClickEventArgs e)
    {
        try
        {
            ITrackingSpan trackingGetFromSpan = e.GetTrackingSpan();
            var targetSpan = new SnapshotSpan(_buffer.CurrentSnapshot, trackingGetFromSpan.GetSpan(_buffer.CurrentSnapshot));

            //  If a LND_Tick corresponds to a region which is collapsed, we just expand it (The user apparently wants us to)
            try
            {
                foreach (ICollapsed collapsed in _outliningManager.GetCollapsedRegions(targetSpan))
                    _outliningManager.Expand(collapsed);
            }
            catch { }

            //  If the current view doesn't have focus, the scroll won't work, so we change focus  (We *do* want to show contents..)
            if (!this.viewHost.TextView.HasAggregateFocus)
                this.viewHost.TextView.VisualElement.Focus();

            // Take start of cmd, and ensure this is visible on view. Move caret to start of cmd.
            SnapshotSpan single_point = new SnapshotSpan(targetSpan.Start, 1);
            this.viewHost.TextView.ViewScroller.EnsureSpanVisible(single_point, EnsureSpanVisibleOptions.AlwaysCenter);
            this.viewHost.TextView.Caret.MoveTo(single_point.Start);
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

#region ITextViewMargin Members

    FrameworkElement IWpfTextViewMargin.VisualElement
    {
        get
        {
            return scrollMapView;
        }
    }

#endregion

#region ITextViewMargin

    /// <remarks>Only used if host supports Enabled property.</remarks>
    bool ITextViewMargin.Enabled
    {
        get
        {
            return true;
        }
    }

    ITextViewMargin ITextViewMargin.GetTextViewMargin(string marginName)
    {
        try
        {
            if (marginName == "CS14ScrollMapMargin")
                return this.viewHost.TextView.Properties.GetOrCreateSingletonProperty<MarkerScrollMapMargin>(() => this);
            return null;
        }
        catch (Exception ex) { DebugLog.LogException(ex); return null; }
    }

    /// <remarks>Not currently used by the host, but listed as part of interface precedent.</remarks>
    double ITextViewMargin.MarginSize
    {
        get
        {
            return this.GetNumberOfMarginStoredItems() > 0 ? 7 : 0;
        }
    }

    #endregion

#region IDisposable Members

    void IDisposable.Dispose()
    {
        if (scrollMapView != null)
        {
            scrollMapView.DetachFromOptions();
        }
        scrollMapView = null;
    }

#endregion

    /// <summary>
    /// Adds a SnapshotSpan to the Scroll Map
    /// </summary>
    /// <param name="spanny">The span to be added</param>
    /// <param name="kind">the kind of span to add</param>
    public void AddSpan(SnapshotSpan spanny, ScrollMapKind kind)
    {
        _spans[(int)kind].Add(spanny);
        scrollMapView.Width = 7;
        scrollMapView.markerCanvas.Width = 7;
        RedrawCalculateTicks();
    }
    /// <summary>
    /// Adds a set of SnapshotSpans to the Scroll Map
    /// </summary>
    /// <param name="spanList">The list of spans to be added</param>
    /// <param name="kind">The kind of spans sent in the spanList param</param>
    public void AddSpans(List<SnapshotSpan> spanList, ScrollMapKind kind)
    {
        foreach (SnapshotSpan s in spanList)
            _spans[(int)kind].Add(s);
        scrollMapView.Width = 7;
        scrollMapView.markerCanvas.Width = 7;
        RedrawCalculateTicks();
    }

    /// <summary>
    /// Clears the spans of a specific kind from the Map
    /// </summary>
    /// <param name="kind">The kind of provider to clear off spans from</param>
    public void ClearSpans(ScrollMapKind kind)
    {
        _spans[(int)kind].Clear();
        _NormalizedSpanCollections[(int)kind] = new NormalizedSnapshotSpanCollection();
        if (scrollMapView != null && GetNumberOfMarginStoredItems() == 0)
        {
            scrollMapView.Width = 0;
            scrollMapView.markerCanvas.Width = 0;
        }
        RedrawCalculateTicks();
    }

    /// <summary>
    /// Removes the stored spans of the given kind that intersect the given span, compared by translated span
    /// </summary>
    /// <param name="spanny">The span to remove</param>
    /// <param name="kind">The kind of span to remove</param>
    public void RemoveSpans(SnapshotSpan spanny, ScrollMapKind kind)
    {
        ITextSnapshot snap = this._buffer.CurrentSnapshot;
        List<SnapshotSpan> newNNC = new List<SnapshotSpan>();
        foreach (SnapshotSpan oldSpan in _NormalizedSpanCollections[(int)kind])
            if (!oldSpan.TranslateTo(snap, SpanTrackingMode.EdgeInclusive).Span.IntersectsWith(spanny.TranslateTo(snap, SpanTrackingMode.EdgeInclusive)))
                newNNC.Add(oldSpan);
        _NormalizedSpanCollections[(int)kind] = new NormalizedSnapshotSpanCollection(newNNC);
        RedrawCalculateTicks();
    }
    /// <summary>
    /// How many stored items we have?
    /// </summary>
    private int GetNumberOfMarginStoredItems()
    {
        int totalCount = 0;
        for (int j = 0; j < _numKinds; j++)
            totalCount += _NormalizedSpanCollections[j].Count;
        return totalCount;
    }
}
