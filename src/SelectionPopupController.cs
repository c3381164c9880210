/*
 * Shows a floating toolbar of highlighter colors over a text view's selection and turns the chosen
 * color into a marker for that selection. A retrying one-shot timer fetches a mouse click tracker
 * from the view's properties. Once the tracker is attached, releasing the left button on the
 * selection shows the popup, and a right click closes it. Hovering over the selection can also
 * show the popup. It closes again when the selection empties, when the view scrolls, or when the
 * three-second hide timer fires while the pointer is off it.
 */
using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeMarker;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;

internal sealed class SelectionPopupController : IDisposable
{
    private IWpfTextView textView;
    private ITextSelection selection;
    private IEditorOperations editorOperations;
    private SelectionPopup popup;
    private IAdornmentLayer adornmentLayer;
    private Timer attachTimer;
    private TimerCallback attachCallback;
    private DispatcherTimer hideTimer;
    private MouseClickTracker mouseTracker;
    private EventHandler selectionChanged;
    /// <summary>
    /// Counts tracker lookups; TryAttachMouseTracker stops rescheduling after 1001 of them, which
    /// at 100 ms apart is roughly 100 seconds.
    /// </summary>
    private int attachAttempts;
    private bool disposed;

    /// <summary>
    /// Starting opacity of the popup, also stored in its resources under opacityNonhovered; the
    /// hide timer closes only a popup whose opacity is below 0.9.
    /// </summary>
    private double nonHoveredOpacity = 0.45;

    /// <summary>
    /// Constructor.
    /// </summary>
    public SelectionPopupController(IWpfTextView view, IEditorOperations operations)
    {
        this.textView = view;
        this.selection = this.textView.Selection;
        this.editorOperations = operations;
        this.adornmentLayer = this.textView.GetAdornmentLayer("CS14SelectionPopupAdornmentLayer");

        this.AddEventHandlers();

        // This DispatcherTimer constructor starts the timer at once, so it is stopped right away;
        // ShowPopup restarts it. Ticks come every three seconds at ApplicationIdle priority.
        this.hideTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 3), DispatcherPriority.ApplicationIdle, new EventHandler(this.OnHideTimerTick), Dispatcher.CurrentDispatcher);
        this.hideTimer.Stop();

        this.attachCallback = new TimerCallback(this.TryAttachMouseTracker);
        // Fires once after 100 ms with no period; TryAttachMouseTracker reschedules it itself. The
        // callback runs on a thread-pool thread.
        this.attachTimer = new Timer(this.attachCallback, null, 100, Timeout.Infinite);

        ((ITextView)this.textView).Selection.SelectionChanged += new EventHandler(this.OnSelectionChanged);
    }

    /// <summary>
    /// Adds a subscriber without a lock: it combines the delegate with a snapshot of the field and
    /// stores the result only if the field still holds that snapshot, retrying with the newer value
    /// otherwise.
    /// </summary>
    public void AddSelectionChangedHandler(EventHandler value)
    {
        EventHandler eventHandler = this.selectionChanged;
        while (true)
        {
            EventHandler comparand = eventHandler;
            EventHandler handler2 = (EventHandler)Delegate.Combine((Delegate)comparand, (Delegate)value);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, handler2, comparand);
            if (eventHandler == comparand)
                break;
        }
    }

    /// <summary>
    /// Same compare-and-swap loop with Delegate.Remove; removing a handler that was never added
    /// leaves the list unchanged.
    /// </summary>
    public void RemoveSelectionChangedHandler(EventHandler value)
    {
        EventHandler eventHandler = this.selectionChanged;
        while (true)
        {
            EventHandler comparand = eventHandler;
            EventHandler handler2 = (EventHandler)Delegate.Remove((Delegate)comparand, (Delegate)value);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, handler2, comparand);
            if (eventHandler == comparand)
                break;
        }
    }

    private void RaiseSelectionChanged()
    {
        EventHandler eventHandler = this.selectionChanged;
        if (eventHandler == null)
            return;
        eventHandler(this, new EventArgs());
    }

    private void OnSelectionChanged(object sender, EventArgs args)
    {
        try
        {
            if (!((ITextView)this.textView).Selection.IsEmpty)
                return;
            this.ClosePopup();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void TryAttachMouseTracker(object state)
    {
        try
        {
            if (this.attachAttempts++ <= 1000)
            {
                try
                {
                    // GetProperty throws while the view has no tracker yet; the throw is swallowed
                    // and the field stays null, which leads to a retry.
                    this.mouseTracker = this.textView.Properties.GetProperty<MouseClickTracker>(typeof(MouseClickTracker));
                }
                catch
                {
                }
                if (this.mouseTracker == null)
                {
                    this.attachTimer.Change(100, Timeout.Infinite);
                }
                else
                {
                    this.mouseTracker.AddLeftClicked(new EventHandler(this.OnLeftClicked));
                    this.mouseTracker.AddRightClicked(new EventHandler(this.OnRightClicked));
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnTextViewClosed(object sender, EventArgs args)
    {
        try
        {
            this.RaiseSelectionChanged();
            this.RemoveEventHandlers();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Add event handlers.
    /// </summary>
    private void AddEventHandlers()
    {
        ((ITextView)this.textView).Closed += new EventHandler(this.OnTextViewClosed);
        ((ITextView)this.textView).MouseHover += new EventHandler<MouseHoverEventArgs>(this.OnMouseHover);
        ((ITextView)this.textView).LayoutChanged += new EventHandler<TextViewLayoutChangedEventArgs>(this.OnLayoutChanged);
    }

    private void OnLayoutChanged(object sender, TextViewLayoutChangedEventArgs args)
    {
        try
        {
            // Only a scroll, horizontal or vertical, closes the popup, because PositionPopup
            // places it once and it would no longer line up with the text; other layout changes
            // keep it open.
            if (!args.HorizontalTranslation)
                if (!args.VerticalTranslation)
                    return;
            this.ClosePopup();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void RemoveEventHandlers()
    {
        ((ITextView)this.textView).Closed -= new EventHandler(this.OnTextViewClosed);
        ((ITextView)this.textView).MouseHover -= new EventHandler<MouseHoverEventArgs>(this.OnMouseHover);
        ((ITextView)this.textView).LayoutChanged -= new EventHandler<TextViewLayoutChangedEventArgs>(this.OnLayoutChanged);
        if (this.mouseTracker == null)
            return;
        // New delegates with the same target and method compare equal, so these calls remove the
        // handlers added in TryAttachMouseTracker.
        this.mouseTracker.RemoveLeftClicked(new EventHandler(this.OnLeftClicked));
        this.mouseTracker.RemoveRightClicked(new EventHandler(this.OnRightClicked));
    }

    private void OnMouseHover(object sender, MouseHoverEventArgs args)
    {
        try
        {
            // With a tracker attached, a hover counts only if the mouse moved recently; before the
            // tracker is found, every hover goes on to the span check.
            if (this.mouseTracker != null && !this.mouseTracker.MovedRecently())
                return;
            if (this.selection.SelectedSpans[0].Contains(args.Position))
                this.ShowPopup();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnLeftClicked(object sender, EventArgs args) //mouse released on selection
    {
        try
        {
            // Skipped when the hover-only setting is on, when nothing is selected, or when no
            // mouse-down position was recorded.
            if (!SyvoRix.CodeSMART.Features.CodeMarker.Settings.Default.CMRKR_ShowOnlyOnHover && !this.selection.IsEmpty && this.mouseTracker.GetMouseDownPosition().HasValue)
            {
                foreach (SnapshotSpan selectedSpan in this.selection.SelectedSpans)
                {
                    // Geometry covering the span's lines, grown by 5 units on each side, so a
                    // press just outside the text still counts; the first matching span shows the
                    // popup.
                    var geomMarker = this.textView.TextViewLines.GetLineMarkerGeometry(selectedSpan, true, new Thickness(5.0));
                    if (mouseTracker.GetMouseDownPosition().HasValue && geomMarker != null)
                    {
                        var bounds = geomMarker.Bounds;
                        if (bounds.Contains(mouseTracker.GetMouseDownPosition().Value))
                        {
                            this.ShowPopup();
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnRightClicked(object sender, EventArgs args) //Hide Popup
    {
        try
        {
            this.ClosePopup();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void ShowPopup()
    {
        if (!Settings.Default.CMRKR_ShowSelectionPopup)
            return;
        if (!this.selection.IsEmpty)
        {
            this.ClosePopup();
            this.popup = new SelectionPopup();
            this.popup.Resources["opacityNonhovered"] = this.popup.Opacity = nonHoveredOpacity;
            this.popup.AddSelectionChanged(new EventHandler<SelectionPopup.PopupActionEventArgs>(this.OnPopupAction));
            this.popup.MouseEnter += new MouseEventHandler(this.OnPopupMouseEnter);
            this.popup.MouseLeave += new MouseEventHandler(this.OnPopupMouseLeave);
            // The adornment is tagged so that ClosePopup can remove it by tag; it is tied to the
            // first selected span.
            this.adornmentLayer.AddAdornment(this.selection.SelectedSpans[0], "CS14SelectionPopup", this.popup);
            this.PositionPopup();
            TextHelpers.RestartTimer(this.hideTimer);
        }
    }
    private void OnPopupMouseEnter(object sender, MouseEventArgs args) //WPF mouse entered
    {
        try
        {
            if (this.hideTimer == null)
                return;
            // While the pointer is over the popup the countdown is halted; OnPopupMouseLeave hands
            // the timer to RestartTimer again.
            this.hideTimer.Stop();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnPopupMouseLeave(object sender, MouseEventArgs args) //WPF mouse leaved
    {
        try
        {
            TextHelpers.RestartTimer(this.hideTimer);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void PositionPopup() //Move popup
    {
        var start = selection.Start;
        var snapshotPoint = start.Position;
        var firstLine = this.textView.GetTextViewLineContainingBufferPosition(snapshotPoint);
        if (firstLine == null)
            return;

        var first = firstLine.GetCharacterBounds(snapshotPoint);
        start = this.selection.End;
        var snapshotPoint2 = start.Position;
        var lastLine = this.textView.GetTextViewLineContainingBufferPosition(snapshotPoint2);
        if (lastLine == null) return;
        var last = lastLine.GetCharacterBounds(snapshotPoint2);
        var popupHeight = 30.0;
        var popupWidth = 125.0;
        var padding = 12.0;
        // A single-line or reversed selection puts the popup above the start line, otherwise below
        // the end line. For example, a start line at top 200 gives 200 - 30 - 12 = 158; an end
        // line at top 260 with height 16 gives 260 + 16 + 12 = 288.
        var top = (first.Top == last.Top || selection.IsReversed)
            ? first.Top - popupHeight - padding
            : last.Top + lastLine.Height + padding;
        // Reversed selections align the popup's left edge with the start character; forward ones
        // center it on the end character, so an end character at left 300 gives 300 - 62.5 =
        // 237.5.
        var left = selection.IsReversed
            ? first.Left
            : last.Left - popupWidth / 2;
        // Clamps x into the range [y, z]. For example, x = 700, y = 0, z = 570 returns 570, and x
        // = -20 returns 0.
        Func<double, double, double, double> forceRange = (x, y, z) => x > y ? x < z ? x : z : y;

        // Keeps the popup vertically inside the viewport; with a viewport from 0 to 600, the
        // lowest allowed top is 600 - 30 = 570.
        Canvas.SetTop(popup, forceRange(top,
            textView.ViewportTop,
            textView.ViewportTop + textView.ViewportHeight - popupHeight));
        // Both bounds are offset by ViewportLeft, so the clamp stays within the visible area on a
        // horizontally scrolled view.
        Canvas.SetLeft(popup, forceRange(left,
            textView.ViewportLeft,
            textView.ViewportLeft + textView.ViewportWidth - popupWidth));
    }
    private void ClosePopup() //Close Popup
    {
        if (this.popup == null)
            return;
        // Removing by tag clears the adornment that ShowPopup added; the action handler is
        // detached so the discarded popup no longer reaches OnPopupAction.
        this.adornmentLayer.RemoveAdornmentsByTag("CS14SelectionPopup");
        this.popup.RemoveSelectionChanged(new EventHandler<SelectionPopup.PopupActionEventArgs>(this.OnPopupAction));
        this.popup = (SelectionPopup)null;
    }

    private void OnHideTimerTick(object sender, EventArgs args)
    {
        if (this.popup == null)
            return;
        try
        {
            // Only a popup below 0.9 opacity is closed; otherwise the timer keeps running and
            // checks again three seconds later.
            if (!((double)this.popup.Opacity < 0.9))
                return;
            this.hideTimer.Stop();
            this.ClosePopup();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnPopupAction(object sender, SelectionPopup.PopupActionEventArgs args) //menu action
    {
        // Looks up this view's marker provider; without one the action is ignored. Each color
        // button adds a marker of the matching kind over the selection.
        MarkerSpansProvider spansProvider = PackageServices.GetPackage().GetCodeHighlighting().GetCodeMarkerForView(textView);
        if (spansProvider == null)
            return;
        try
        {
            switch (args.Action)
            {
                case SelectionPopup.PopupAction.Yellow:
                    spansProvider.AddSelectionSpan(MarkerKind.Yellow);
                    break;
                case SelectionPopup.PopupAction.Green:
                    spansProvider.AddSelectionSpan(MarkerKind.Green);
                    break;
                case SelectionPopup.PopupAction.Cyan:
                    spansProvider.AddSelectionSpan(MarkerKind.Cyan);
                    break;
                case SelectionPopup.PopupAction.Magenta:
                    spansProvider.AddSelectionSpan(MarkerKind.Magenta);
                    break;
                case SelectionPopup.PopupAction.Red:
                    spansProvider.AddSelectionSpan(MarkerKind.Red);
                    break;
                case SelectionPopup.PopupAction.Gray:
                    spansProvider.AddSelectionSpan(MarkerKind.Gray);
                    break;
                case SelectionPopup.PopupAction.Remove:
                    spansProvider.GetSelectionOrCaretSpan();
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    protected void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls do nothing; disposing stops the attach timer.
        if (!this.disposed)
        {
            if (disposing)
            {
                if (this.attachTimer != null)
                    this.attachTimer.Dispose();
            }
            this.disposed = true;
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
    }
}
