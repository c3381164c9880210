/*
 * Editor margin, 7 units wide, that hosts a ScrollMapControl and draws a marker beside the
 * vertical scroll bar for each tracked code element. AddCodeElement and RemoveCodeElement resolve
 * an element's span through CodeElementSpans and drop overlapping labels. RefreshMarks turns each
 * label's tracked span into scroll-bar y-coordinates and redraws the markers. Viewport height
 * changes and outlining collapse or expand trigger a redraw. Clicking a marker expands hidden
 * regions, focuses the view and moves the caret there. Handlers are attached in the constructor
 * and detached when the host closes.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using App.CodeMap;

/// <summary>
/// Content margin which is displayed all the time in the code window
/// </summary>
internal sealed class ScrollMapMargin : ITextViewMargin, IWpfTextViewMargin, IDisposable
{
    #region Private Members

    private readonly IWpfTextViewHost host;
    private readonly ITextView textView;
    private readonly IOutliningManager outliningManager;
    private IVerticalScrollBar verticalScrollBar;
    private bool refreshSuspended;
    /// <summary>
    /// Labels keep tracking spans, so their positions follow edits; a label whose span becomes
    /// empty is dropped on the next refresh.
    /// </summary>
    private readonly List<SpanLabel> labels = new List<SpanLabel>();

    #endregion

    #region Public Members

    public ScrollMapControl ScrollMap;

    #endregion

    #region Constructor

    public ScrollMapMargin(IWpfTextViewHost textViewHost, IOutliningManager manager)
    {
        // With a null host or view the constructor returns early and ScrollMap stays null, which
        // makes RefreshMarks a no-op.
        try
        {
            if (textViewHost == null)
            {
                return;
            }
            this.host = textViewHost;
            this.textView = this.host.TextView;

            if (this.textView == null)
            {
                return;
            }
            this.outliningManager = manager;

            // Handlers are attached before ScrollMap exists, and RefreshMarks returns while it is
            // still null, so early events do nothing.
            this.SubscribeEvents();
            this.SetRefreshSuspended(false);
            this.ScrollMap = new ScrollMapControl(textViewHost.TextView);
            this.ScrollMap.AddSpanClickedHandler(new EventHandler<ScrollMapControl.SpanEventArgs>(this.OnSpanClicked));
            // The canvas width matches the 7 returned by MarginSize.
            this.ScrollMap.markerCanvas.Width = (double) 7;
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
    }

    #endregion

    #region Close/Closed

    private void SubscribeEvents()
    {
        this.host.TextView.ViewportHeightChanged += new EventHandler(this.OnViewportHeightChanged);
        this.host.Closed += new EventHandler(this.OnHostClosed);
        if (this.outliningManager != null)
        {
            this.outliningManager.RegionsCollapsed += new EventHandler<RegionsCollapsedEventArgs>(this.OnRegionsCollapsed);
            this.outliningManager.RegionsExpanded += new EventHandler<RegionsExpandedEventArgs>(this.OnRegionsExpanded);
        }
    }

    private void OnHostClosed(object sender, EventArgs e)
    {
        // Each handler is removed with a fresh delegate; delegates on the same method and target
        // compare equal, so the removal takes effect.
        try
        {
            this.host.Closed -= new EventHandler(this.OnHostClosed);
            this.host.TextView.ViewportHeightChanged -= new EventHandler(this.OnViewportHeightChanged);
            if (this.outliningManager != null)
            {
                this.outliningManager.RegionsCollapsed -= new EventHandler<RegionsCollapsedEventArgs>(this.OnRegionsCollapsed);
                this.outliningManager.RegionsExpanded -= new EventHandler<RegionsExpandedEventArgs>(this.OnRegionsExpanded);
            }
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
    }
    #endregion

    #region Initialize Vertical Scroll Bar Ref and Size

    /// <summary>
    /// Fetches the editor's vertical scroll bar margin on first use and caches it. A failed lookup
    /// is logged and retried on the next call. Returns whether the bar is available.
    /// </summary>
    private bool EnsureScrollBar()
    {

        if (this.verticalScrollBar == null)
        {

            try
            {
                this.verticalScrollBar = (IVerticalScrollBar)this.host.GetTextViewMargin(
                "VerticalScrollBar");
            }
            catch
            {
            }

            if (this.verticalScrollBar == null)
            {
                DebugLog.LogMessage("CMScrollMap, could not get vertical scroll bar, exiting");
                return false;
            }
        }
        return (this.verticalScrollBar != null);

    }

    #endregion


    private void OnViewportHeightChanged(object sender, EventArgs e)
    {
        try
        {
            this.RefreshMarks();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnRegionsExpanded(object sender, RegionsExpandedEventArgs e)
    {
        try
        {
            this.RefreshMarks();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnRegionsCollapsed(object sender, RegionsCollapsedEventArgs e)
    {
        try
        {
            this.RefreshMarks();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    public void RefreshMarks()
    {
        if (this.ScrollMap == null || !this.EnsureScrollBar())
        {
            return;
        }
        if (!this.IsRefreshSuspended())
        {
            this.SetRefreshSuspended(true);
        }
        try
        {
            // Existing markers are cleared first, and a failure there is ignored so that the
            // labels are still redrawn.
            this.ScrollMap.ClearMarkersAsync();
        }
        catch
        {
        }
        double top;
        double bottom;
        List<SpanLabel> emptyLabels = new List<SpanLabel>();
        foreach (SpanLabel label in this.labels)
        {
            SnapshotSpan value = label.Span.GetSpan(this.textView.TextBuffer.CurrentSnapshot);
            // An empty tracked span means its text was deleted. Such labels are collected and
            // removed after the loop, since removing them during foreach would throw.
            if (value.IsEmpty)
            {
                emptyLabels.Add(label);
            }
            else
            {
                // -1 marks a coordinate that could not be computed; a marker is shown only when
                // both ends map onto the scroll bar.
                top = -1;
                bottom = -1;
                try
                {
                    top = this.verticalScrollBar.GetYCoordinateOfBufferPosition(value.Start);
                }
                catch
                {
                }
                try
                {
                    bottom = this.verticalScrollBar.GetYCoordinateOfBufferPosition(value.End);
                }
                catch
                {
                }
                if (top != -1 && bottom != -1)
                {
                    try
                    {

                        this.ScrollMap.ShowMarker(top, bottom, label.Span, label.Index, label.Text);
                    }
                    catch
                    {
                    }
                }
            }
        }
        using (List<SpanLabel>.Enumerator enumerator2 = emptyLabels.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                SpanLabel current = enumerator2.Current;
                this.labels.Remove(current);
            }
        }
    }

    public void AddCodeElement(CodeMapItem item, bool refresh)
    {
        // The span is null when the element or view is null or when no parsed node shares the
        // element's span; the element is then skipped.
        Span? elementSpan = CodeElementSpans.GetCodeElementSpan(item.CodeElement, this.textView);
        if (!elementSpan.HasValue)
        {
            DebugLog.LogMessage("CodeMap.ScrollMapMargin.Add, returning empty handed");
            return;
        }


        SnapshotSpan snapshotSpan = new SnapshotSpan(this.textView.TextBuffer.CurrentSnapshot, elementSpan.Value);
        // Labels overlapping the new span are dropped first, so one stretch of code carries a
        // single marker.
        this.RemoveIntersecting(snapshotSpan);
        ITrackingSpan trackingSpan;
        try
        {
            // EdgeExclusive keeps the tracked span from growing when text is typed at either edge.
            trackingSpan = this.textView.TextBuffer.CurrentSnapshot.CreateTrackingSpan(snapshotSpan.Span, SpanTrackingMode.EdgeExclusive);
        }

        catch (Exception ex)
        {
            DebugLog.LogException(ex);
            return;
        }

        // Label text joins DisplayText and AdditionalTitleInfo with a space, so "Run" and "()"
        // give "Run ()". The index passed as 0 is replaced by the item's HistoryLevel.
        SpanLabel label = new SpanLabel(trackingSpan, string.Format("{0} {1}", item.DisplayText, item.AdditionalTitleInfo), 0);
        label.Index = item.HistoryLevel;
        this.labels.Add(label);
        // With refresh false the label is stored but not drawn until RefreshMarks next runs.
        if (refresh)
        {
            this.RefreshMarks();
        }
    }

    /// <summary>
    /// Removes every label intersecting the element's current span, not only one added for that
    /// element.
    /// </summary>
    public void RemoveCodeElement(CodeModelElement element, bool refresh)
    {
        Span? elementSpan = CodeElementSpans.GetCodeElementSpan(element, this.textView);
        if (elementSpan == null)
        {
            DebugLog.LogMessage("CodeMap.ScrollMapMargin.Remove, returning empty handed");
            return;
        }
        SnapshotSpan snapshotSpan = new SnapshotSpan(this.textView.TextBuffer.CurrentSnapshot, elementSpan.Value);
        this.RemoveIntersecting(snapshotSpan);
        if (refresh)
        {
            this.RefreshMarks();
        }
    }

    private void RemoveIntersecting(SnapshotSpan snapshotSpan)
    {
        List<SpanLabel> passivemap = new List<SpanLabel>();
        foreach (SpanLabel label in this.labels)
        {
            // IntersectsWith also counts spans that only touch at an end, so adjacent labels are
            // removed too.
            if (label.Span.GetSpan(this.textView.TextBuffer.CurrentSnapshot).IntersectsWith(snapshotSpan))
            {
                passivemap.Add(label);
            }
        }
        // Matches are removed in a second pass because the list cannot change while it is
        // enumerated.
        foreach (SpanLabel label in passivemap)
        {
            this.labels.Remove(label);
        }
    }

    private void OnSpanClicked(object sender, ScrollMapControl.SpanEventArgs args)
    {
        try
        {
            Span span = args.GetSpan();
            // An empty span is widened to one character so that collapsed regions at that point
            // are found.
            if (span.IsEmpty)
            {
                span = args.GetSpan();
                span = new Span(span.Start, 1);
            }
            else
            {
                span = args.GetSpan();
            }
            SnapshotSpan snapshotSpan = new SnapshotSpan(this.textView.TextBuffer.CurrentSnapshot, span);
            try
            {
                // Every collapsed region overlapping the clicked span is expanded so the target is
                // not hidden; outlining errors are ignored.
                foreach (ICollapsed current in this.outliningManager.GetCollapsedRegions(snapshotSpan))
                {
                    this.outliningManager.Expand(current);
                }
            }
            catch
            {
            }
            if (!this.host.TextView.HasAggregateFocus)
            {
                this.host.TextView.VisualElement.Focus();
            }
            // Only the first character is scrolled into view, which puts the start of the element
            // on screen, and the caret moves there.
            SnapshotSpan target = new SnapshotSpan(snapshotSpan.Start, 1);
            this.host.TextView.ViewScroller.EnsureSpanVisible(target);
            this.host.TextView.Caret.MoveTo(target.Start);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    System.Windows.FrameworkElement Microsoft.VisualStudio.Text.Editor.IWpfTextViewMargin.VisualElement
    {
        get { return ScrollMap; }
    }

    bool Microsoft.VisualStudio.Text.Editor.ITextViewMargin.Enabled
    {
        get
        {
            return true;
        }
    }

    Microsoft.VisualStudio.Text.Editor.ITextViewMargin Microsoft.VisualStudio.Text.Editor.ITextViewMargin.GetTextViewMargin(string marginName)
    {
        try
        {
            // Only this margin's own name resolves. The first instance to answer is stored as a
            // singleton in the view's properties and returned from then on.
            if (!marginName.Equals("SyvoRixCodeMapScrollMapMargin"))
            {
                return null;
            }
            return this.host.TextView.Properties.GetOrCreateSingletonProperty<ScrollMapMargin>(new Func<ScrollMapMargin>(this.GetSelf));
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
            return null;
        }
    }

    public bool IsRefreshSuspended()
    {
        return this.refreshSuspended;
    }

    public void SetRefreshSuspended(bool value)
    {
        this.refreshSuspended = value;
    }

    double Microsoft.VisualStudio.Text.Editor.ITextViewMargin.MarginSize
    {
        get { return (double) 7; }
    }

    /// <summary>
    /// Releases the control's option hooks and drops ScrollMap, after which RefreshMarks does
    /// nothing.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (this.ScrollMap != null)
        {
            this.ScrollMap.DetachFromOptions();
        }
        this.ScrollMap = null;
    }


    private ScrollMapMargin GetSelf()
    {
        return this;
    }

}
