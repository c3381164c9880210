using System;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using System.Windows.Input;
using System.Windows;
using App.CodeMap;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.SuperCopyPaste;
using System.Collections.Generic;
using System.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Editor;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using EnvDTE;

#region Adornment

/// <summary>
/// Clipboard history overlay shown in the text view.
/// </summary>
internal sealed partial class CopyPasteOverlay : IDisposable
{
    /// <summary>
    /// The _view.
    /// </summary>
    private IWpfTextView _view;

    /// <summary>
    /// The _editor operations.
    /// </summary>
    private IEditorOperations _editorOperations;

    /// <summary>
    /// The _adornment.
    /// </summary>
    private SuperCopyPasteWindow _adornment;

    /// <summary>
    /// The adornment layer.
    /// </summary>
    private IAdornmentLayer _adornmentLayer;

    /// <summary>
    /// The number key processor of the view.
    /// </summary>
    private NumberKeyProcessor _currentGetter;

    /// <summary>
    /// The _found getter timer.
    /// </summary>
    private System.Threading.Timer _foundGetterTimer;

    /// <summary>
    /// The _found getter timer callback.
    /// </summary>
    private System.Threading.TimerCallback _foundGetterTimerCallback;

    /// <summary>
    /// The editor adapters factory service.
    /// </summary>
    private IVsEditorAdaptersFactoryService _editorAdaptersFactoryService;

    /// <summary>
    /// The marker spans provider.
    /// </summary>
    private ScrollMapView _super;

    /// <summary>
    /// The timer that looks for the marker spans provider.
    /// </summary>
    private DispatcherTimer _getSuperTimer;

    /// <summary>
    /// The _is showed.
    /// </summary>
    private bool _isShowed;

    /// <summary>
    /// The _history provider.
    /// </summary>
    private RecentItemsHistory _historyProvider;

    /// <summary>
    /// The _is language supported.
    /// </summary>
    private bool _isLanguageSupported;

    /// <summary>
    /// The _command event.
    /// </summary>
    private CommandEvents _commandEvent;

    /// <summary>
    /// The changed event handlers.
    /// </summary>
    private EventHandler _changed;

    /// <summary>
    /// The number of tries to get the marker spans provider.
    /// </summary>
    private int _getSuperMarkersTries;

    /// <summary>
    /// The _timer ticks.
    /// </summary>
    private int _ticks;

    /// <summary>
    /// Whether a paste of a line cut without selection is pending.
    /// </summary>
    private bool _isPendingPasteFromCutLine;

    /// <summary>
    /// The _omiting events timer.
    /// </summary>
    private DispatcherTimer _omitingEventsTimer;

    /// <summary>
    /// The tracking spans of the last paste.
    /// </summary>
    private List<ITrackingSpan> _pastedSpans = new List<ITrackingSpan>();

    /// <summary>
    /// Whether pasted spans are marked.
    /// </summary>
    private bool _superPasted;

    /// <summary>
    /// Whether the history is shown expanded.
    /// </summary>
    private bool _isHistoryExpanded;

    /// <summary>
    /// Whether the marker events are attached.
    /// </summary>
    private bool _markersServiceForced;

    /// <summary>
    /// Whether the command events are hooked.
    /// </summary>
    private bool _isCommandHooked;

    /// <summary>
    /// The _disposed.
    /// </summary>
    private bool _disposed;

    #region Initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="CopyPasteOverlay"/> class.
    /// </summary>
    /// <param name="view">
    /// The view.
    /// </param>
    /// <param name="editorOperations">
    /// The editor operations.
    /// </param>
    /// <param name="editorAdaptersFactoryService">
    /// The editor Adapters Factory Service.
    /// </param>
    /// <param name="historyProvider">
    /// The history provider.
    /// </param>
    public CopyPasteOverlay(IWpfTextView view, IEditorOperations editorOperations, IVsEditorAdaptersFactoryService editorAdaptersFactoryService, RecentItemsHistory historyProvider)
    {
        _view = view;
        _editorAdaptersFactoryService = editorAdaptersFactoryService;
        PackageServices.GetPackage().GetCommandFilter().AddTo(_editorAdaptersFactoryService.GetViewAdapter(view));
        _historyProvider = historyProvider;
        string type = string.Empty;
        try
        {
            // If the content type cannot be read, type stays empty and the language counts as
            // unsupported.
            type = view.TextBuffer.ContentType.TypeName;
        }
        catch
        {
        }

        _isLanguageSupported = type.Equals("CSharp") || type.Equals("Basic");
        _editorOperations = editorOperations;
        _adornment = new SuperCopyPasteWindow(_historyProvider);
        _adornment.DataContext = _historyProvider;
        _adornment.itemList.ItemsSource = _historyProvider.Items;
        _adornment.itemList.MouseDoubleClick += this.lbCopyHistoryMouseDoubleClick;
        _adornment.Loaded += this.AdornmentLoaded;
        _adornment.Unloaded += this.AdornmentUnloaded;
        _adornment.AddRefreshed(this.AdornmentRefreshed);

        _commandEvent = PackageServices.GetDte().Events.get_CommandEvents("{00000000-0000-0000-0000-000000000000}", 0);
        _adornmentLayer = _view.GetAdornmentLayer("CS14SuperCopyPasteAdornmentLayer");
        // GotAggregateFocus will not fire for focus the view already has, so the handler is run
        // once here.
        if (_view.HasAggregateFocus)
        {
            this.ViewGotAggregateFocused(null, null);
        }

        this.AttachEvents();

        _foundGetterTimerCallback = this.SuperMarkersProviderTimerCheck;
        _foundGetterTimer = new System.Threading.Timer(_foundGetterTimerCallback, null, 100, Timeout.Infinite);

        // Create a timer to check for the marker spans provider
        _getSuperTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.ApplicationIdle, this.GetSuperProviderTimerCheck, Dispatcher.CurrentDispatcher);
        _getSuperTimer.Start();
    }

    #endregion

    #region Events

    /// <summary>
    /// Adds a changed event handler.
    /// </summary>
    /// <param name="eventHandler">
    /// The event handler.
    /// </param>
    public void AddChangedHandler(EventHandler eventHandler)
    {
        EventHandler anterior;
        EventHandler expectedValue;
        // Lock-free add: if another thread replaced _changed between the read and the exchange,
        // the loop retries with the new value.
        do
        {
            anterior = _changed;
            EventHandler valueReplica = (EventHandler)Delegate.Combine(anterior, eventHandler);
            expectedValue = System.Threading.Interlocked.CompareExchange(ref _changed, valueReplica, anterior);
        }
        while (expectedValue != anterior);

        return;
    }

    /// <summary>
    /// Removes a changed event handler.
    /// </summary>
    /// <param name="eventHandler">
    /// The event handler.
    /// </param>
    public void RemoveChangedHandler(EventHandler eventHandler)
    {
        EventHandler anterior;
        EventHandler expectedValue;
        // Lock-free removal with the same retry rule as AddChangedHandler.
        do
        {
            anterior = _changed;
            EventHandler valueReplica = (EventHandler)Delegate.Remove(anterior, eventHandler);
            expectedValue = System.Threading.Interlocked.CompareExchange(ref _changed, valueReplica, anterior);
        }
        while (expectedValue != anterior);

        return;
    }

    /// <summary>
    /// Raises the changed event.
    /// </summary>
    private void Changed()
    {
        // A local copy, so the handler list cannot change between the null check and the call.
        EventHandler handler = _changed;
        if (handler != null)
        {
            handler(this, new EventArgs());
        }

        return;
    }

    /// <summary>
    /// The lb copy history_ mouse double click.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void lbCopyHistoryMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        try
        {
            System.Windows.Controls.ListBox copyHistoryList = sender as System.Windows.Controls.ListBox;
            this.InsertHistoryItem(copyHistoryList.SelectedIndex + 1);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The adornment_ refreshed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void AdornmentRefreshed(object sender, EventArgs e)
    {
        try
        {
            this.SetAdornmentPosition();
            // A click on the toggle expands or collapses the list; the number keys follow it.
            if (_isShowed)
            {
                PackageServices.GetPackage().GetCommandFilter().MarkerOn(_editorAdaptersFactoryService.GetViewAdapter(_view), _adornment.historyToggle.GetMinimized());
                if (_currentGetter != null)
                {
                    _currentGetter.IsArmed = _adornment.historyToggle.GetMinimized();
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The marker spans provider timer check.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void GetSuperProviderTimerCheck(object sender, EventArgs e)
    {
        try
        {
            // Stopped during the lookup so no tick runs again until this one decides whether to
            // retry.
            _getSuperTimer.Stop();
            try
            {
                _super = _view.Properties.GetProperty<ScrollMapView>("CS14SuperCopyPasteMarkerSpansProvider");
            }
            catch
            {
            }

            _getSuperMarkersTries++;
            // Retries at idle priority every 100 ms, up to 1000 tries. After that, or once found,
            // the timer is dropped.
            if (_super == null && _getSuperMarkersTries < 1000)
            {
                _getSuperTimer.Start();
            }
            else
            {
                _getSuperTimer = null;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Attach events.
    /// </summary>
    private void AttachEvents()
    {
        _view.GotAggregateFocus += new EventHandler(this.ViewGotAggregateFocused);
        _view.LostAggregateFocus += new EventHandler(this.ViewLostAggregateFocused);
        _view.LayoutChanged += new EventHandler<TextViewLayoutChangedEventArgs>(this.View_LayoutChanged);
        _view.Closed += new EventHandler(this.View_Closed);
    }

    /// <summary>
    /// Detaches the events of the view and the command hook.
    /// </summary>
    private void DetachEvents()
    {
        _view.GotAggregateFocus -= new EventHandler(this.ViewGotAggregateFocused);
        _view.LostAggregateFocus -= new EventHandler(this.ViewLostAggregateFocused);
        _view.LayoutChanged -= new EventHandler<TextViewLayoutChangedEventArgs>(this.View_LayoutChanged);
        _view.Closed -= new EventHandler(this.View_Closed);
        this.ViewLostAggregateFocused(null, null);
        this.DetachMarkersEvents();
    }

    /// <summary>
    /// The view got the focus: its copy, cut, paste and cancel commands go through this overlay.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void ViewGotAggregateFocused(object sender, EventArgs e)
    {
        try
        {
            // Only the focused view handles the shared commands, and each view hooks them once.
            if (!_isCommandHooked)
            {
                _commandEvent.BeforeExecute += new _dispCommandEvents_BeforeExecuteEventHandler(this.CommandExecuted);
                _isCommandHooked = true;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The view lost the focus: the commands are left to the view that has it.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void ViewLostAggregateFocused(object sender, EventArgs e)
    {
        try
        {
            if (_isCommandHooked)
            {
                _commandEvent.BeforeExecute -= new _dispCommandEvents_BeforeExecuteEventHandler(this.CommandExecuted);
                _isCommandHooked = false;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The view_ layout changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void View_LayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
    {
        try
        {
            if (_isShowed)
            {
                if (!_adornment.IsVisible)
                {
                    this.ShowAdornment();
                }

                this.SetAdornmentPosition();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The view_ closed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void View_Closed(object sender, EventArgs e)
    {
        try
        {
            // Listeners are told before the view's handlers are detached.
            this.Changed();
            this.DetachEvents();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    // This function attempts to get the number key processor associated with the view.
    // Until it succeeds it restarts the timer.

    /// <summary>
    /// The number key processor timer check.
    /// </summary>
    /// <param name="sender">The sender.</param>
    private void SuperMarkersProviderTimerCheck(object sender)
    {
        try
        {
            // Gives up after about 1000 checks. At 100 ms each, that is roughly 100 seconds.
            if (_ticks++ > 1000)
            {
                return;
            }

            try
            {
                _currentGetter = _view.Properties.GetProperty<NumberKeyProcessor>(typeof(NumberKeyProcessor));
            }
            catch
            {
            }

            if (_currentGetter == null)
            {
                // The threading timer is one-shot (period Infinite), so it is re-armed only while
                // the processor is still missing.
                _foundGetterTimer.Change(100, Timeout.Infinite);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Commands the Executed.
    /// </summary>
    /// <param name="guid">The guid.</param>
    /// <param name="id">The id.</param>
    /// <param name="customIn">The custom in.</param>
    /// <param name="customOut">The custom out.</param>
    /// <param name="cancelDefault">The cancel default.</param>
    private void CommandExecuted(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
    {
        Guid guidValue = new Guid(guid);
        if (VsMenus.guidStandardCommandSet2K.Equals(guidValue))
        {
            // Escape while the panel is shown dismisses it and any marks and clears the selection.
            // cancelDefault stops the normal cancel command.
            if (id == (int)VSConstants.VSStd2KCmdID.CANCEL && _isShowed)
            {
                this.Dismiss();
                if (!_view.Selection.IsEmpty)
                {
                    _view.Selection.Clear();
                }

                cancelDefault = true;
            }
        }
        else if (VsMenus.guidStandardCommandSet97.Equals(guidValue))
        {
            if (id == (int)VSConstants.VSStd97CmdID.Copy || id == (int)VSConstants.VSStd97CmdID.Cut)
            {
                if (!Settings.Default.SCP_Enabled)
                {
                    return;
                }

                bool isCopy = false;
                bool isCut = false;
                // Copy counts only with a non-empty selection, and cut only when the editor allows
                // it. Otherwise the default command runs unchanged.
                if (id == (int)VSConstants.VSStd97CmdID.Copy && !_view.Selection.IsEmpty)
                {
                    isCopy = true;
                }
                else if (id == (int)VSConstants.VSStd97CmdID.Cut && _editorOperations.CanCut)
                {
                    isCut = true;
                }

                if (!isCopy && !isCut)
                {
                    return;
                }

                // A new copy or cut replaces any pending cut-line paste.
                this._isPendingPasteFromCutLine = false;
                if (_isShowed)
                {
                    this.HideAdornment();
                }

                if (isCopy)
                {
                    _editorOperations.CopySelection();
                }
                else if (_view.Selection.IsEmpty)
                {
                    _editorOperations.CutFullLine();
                    _isPendingPasteFromCutLine = true;
                }
                else
                {
                    _editorOperations.CutSelection();
                }

                // The clipboard is read after the editor operation has filled it, so the history
                // receives the copied or cut text.
                _historyProvider.AddToRecent(Clipboard.GetText());
                if (Settings.Default.SCP_ShowAtCopy)
                {
                    this._isHistoryExpanded = Settings.Default.SCP_ShowHistoryExpandedAtCopy;
                    this.ShowAdornment();
                }

                cancelDefault = true;
            }
            else if (id == (int)VSConstants.VSStd97CmdID.Paste)
            {
                if (Settings.Default.SCP_Enabled && _editorOperations.CanPaste)
                {
                    // Text put on the clipboard by something else is added to history first, and
                    // the pending cut-line state is dropped.
                    if (Clipboard.ContainsText() && Clipboard.GetText().Equals(_historyProvider.GetCurrentValue()) == false)
                    {
                        this._isPendingPasteFromCutLine = false;
                        _historyProvider.AddToRecent(Clipboard.GetText());
                    }

                    // With a pending cut-line paste, cancelDefault stays false so the editor's own
                    // paste inserts the line. The panel is still shown.
                    if (this._isPendingPasteFromCutLine == false)
                    {
                        this.PasteHistoryText(_historyProvider.GetCurrentValue());
                        cancelDefault = true;
                    }

                    this._isHistoryExpanded = Settings.Default.SCP_ShowHistoryExpandedAtPaste;
                    this.ShowAdornment();
                }
            }
        }
    }

    /// <summary>
    /// Hides the adornment and removes the pasted markers.
    /// </summary>
    private void Dismiss()
    {
        if (_isShowed)
        {
            this.HideAdornment();
        }

        if (_superPasted)
        {
            this.DetachMarkersEvents();
            this.RemoveMarkerService();
        }
    }

    /// <summary>
    /// The number key pressed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void NumberKeyPressed(object sender, NumberKeyProcessor.NumberKeyEventArgs e)
    {
        try
        {
            if (Settings.Default.SCP_Enabled == false)
            {
                return;
            }

            // Number keys paste only while the history list is expanded ("minimized" set means the
            // list is shown).
            if (!_adornment.historyToggle.GetMinimized())
            {
                return;
            }

            this.InsertHistoryItem((int)e.Key);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The insert history item.
    /// </summary>
    /// <param name="index">The one-based index of the history item.</param>
    private void InsertHistoryItem(int index)
    {
        // The index is one-based, and values outside 1..Count are ignored. A double click with no
        // selected item gives 0 and does nothing.
        if (index > 0 && index <= _historyProvider.Items.Count)
        {
            this.DetachMarkersEvents();
            // The previous paste is reselected so that the chosen history item replaces it rather
            // than being inserted beside it.
            if (_pastedSpans.Count > 0)
            {
                _view.Selection.Clear();
                ITextSnapshot tsFixedHistory = _view.TextBuffer.CurrentSnapshot;
                // Several spans come from a box paste. They are reselected as one box from the
                // smallest start to the largest end.
                if (_pastedSpans.Count > 1)
                {
                    SnapshotPoint firstTsPoint = _pastedSpans[0].GetStartPoint(tsFixedHistory);
                    SnapshotPoint lastTsPoint = _pastedSpans[0].GetEndPoint(tsFixedHistory);
                    for (int ttsIndex = 1; ttsIndex < _pastedSpans.Count; ttsIndex++)
                    {
                        SnapshotPoint spanStartPoint = _pastedSpans[ttsIndex].GetStartPoint(tsFixedHistory);
                        SnapshotPoint spanEndPoint = _pastedSpans[ttsIndex].GetEndPoint(tsFixedHistory);
                        if (spanStartPoint.Position < firstTsPoint.Position)
                        {
                            firstTsPoint = spanStartPoint;
                        }

                        if (spanEndPoint.Position > lastTsPoint.Position)
                        {
                            lastTsPoint = spanEndPoint;
                        }
                    }

                    _view.Selection.Mode = TextSelectionMode.Box;
                    _view.Selection.Select(new SnapshotSpan(firstTsPoint, lastTsPoint), false);
                }
                else
                {
                    _view.Selection.Mode = TextSelectionMode.Stream;
                    _view.Selection.Select(new SnapshotSpan(tsFixedHistory, (Span)_pastedSpans[0].GetSpan(tsFixedHistory)), false);
                }
            }

            string historyItemText = _historyProvider.Items[index - 1].Text;
            this.PasteHistoryText(historyItemText);
            if (!_view.Selection.IsEmpty)
            {
                _view.Selection.Clear();
            }

            // Each Clipboard.SetData call replaces the clipboard contents, so only the plain text
            // format remains at the end.
            if (Settings.Default.SCP_UpdateCurrentBufferWIthLastHistory)
            {
                _historyProvider.AddToRecent(historyItemText);
                Clipboard.SetData(DataFormats.Rtf, string.Empty);
                Clipboard.SetData(DataFormats.Html, string.Empty);
                Clipboard.SetData(DataFormats.Text, historyItemText);
            }

            // Handlers are reattached after the paste, so the paste's own caret move and buffer
            // change do not dismiss it.
            this.AttachMarkersEvents();
            this.HideAdornment();
        }
    }

    /// <summary>
    /// The paste history text.
    /// </summary>
    /// <param name="txtToPaste">The text to paste.</param>
    private void PasteHistoryText(string txtToPaste)
    {
        this.DetachMarkersEvents();
        ITextSnapshot tsFixedHistory;
        UndoContext pasteUndo;
        _pastedSpans.Clear();
        // An empty or stream selection gives one insertion at the caret. A box selection gets the
        // text on each selected span instead.
        if (_view.Selection.IsEmpty || (!_view.Selection.IsEmpty && _view.Selection.Mode == TextSelectionMode.Stream))
        {
            pasteUndo = PackageServices.GetDte().UndoContext;
            try
            {
                // The undo entry is named with at most the first 100 characters of the pasted
                // text.
                pasteUndo.Open("Paste '" + (txtToPaste.Length > 100 ? txtToPaste.Substring(0, 100) : txtToPaste) + "'", false);
                if (!_view.Selection.IsEmpty)
                {
                    // The selection is deleted inside the same undo context, so one undo restores
                    // both the deletion and the paste.
                    _editorOperations.Delete();
                }

                CaretPosition caretPosition = _view.Caret.Position;
                SnapshotPoint bufferPosition = caretPosition.BufferPosition;
                int virtualSpaces = 0;
                if (_view.Caret.InVirtualSpace)
                {
                    caretPosition = _view.Caret.Position;
                    virtualSpaces = caretPosition.VirtualSpaces;
                }

                int pos = bufferPosition.Position;
                EnvDTE.TextDocument doc = PackageServices.GetDte().ActiveDocument.Object("TextDocument") as EnvDTE.TextDocument;
                EditPoint activeLine = null;
                if (doc != null)
                {
                    activeLine = doc.CreateEditPoint(doc.Selection.ActivePoint);
                }

                bool isFirstLine = false;
                // The flag is set only when LineUp does not throw. It tells the formatting step to
                // move the edit point back down first.
                try
                {
                    activeLine.LineUp(1);
                    isFirstLine = true;
                }
                catch
                {
                }

                string caretSpacer = string.Empty;
                if (virtualSpaces > 0)
                {
                    caretSpacer = new string(' ', virtualSpaces);
                    if (_view.Options.IsOptionDefined(DefaultOptions.ConvertTabsToSpacesOptionId, false) &&
                        !_view.Options.GetOptionValue<bool>(DefaultOptions.ConvertTabsToSpacesOptionId) &&
                        _view.Options.IsOptionDefined(DefaultOptions.TabSizeOptionId, false))
                    {
                        int tabSize = _view.Options.GetOptionValue<int>(DefaultOptions.TabSizeOptionId);
                        // Virtual spaces become tabs plus leftover spaces when tabs are kept. For
                        // example, 10 virtual spaces with a tab size of 4 give 2 tabs and 2
                        // spaces.
                        int tabs = virtualSpaces / tabSize;
                        int spaces = virtualSpaces % tabSize;
                        caretSpacer = new string('\t', tabs) + new string(' ', spaces);
                    }
                }

                ITextEdit txtEdit = _view.TextBuffer.CreateEdit();
                string adjustedClip = caretSpacer + txtToPaste;
                txtEdit.Insert(pos, adjustedClip);
                txtEdit.Apply();
                tsFixedHistory = _view.TextBuffer.CurrentSnapshot;

                // The tracking span starts after the indentation spacer and covers only the pasted
                // text. For example, with pos 40 and a spacer of "\t  " (length 3), the span
                // starts at 43 and has the length of txtToPaste. EdgeExclusive keeps text typed at
                // either edge out of the span.
                ITrackingSpan pasteTrackingSpan = tsFixedHistory.CreateTrackingSpan(new Span(pos + caretSpacer.Length, txtToPaste.Length), SpanTrackingMode.EdgeExclusive);
                _pastedSpans.Add(pasteTrackingSpan);

                // Reformatting runs only for C# and Basic buffers with a DTE text document, and
                // only for pastes under 5000 characters.
                if (_isLanguageSupported && doc != null && adjustedClip.Length < 5000)
                {
                    // This undoes the LineUp above, so formatting starts on the line where the
                    // paste began.
                    if (isFirstLine)
                    {
                        activeLine.LineDown(1);
                    }

                    EditPoint activeLine2 = doc.CreateEditPoint(doc.Selection.ActivePoint);
                    try
                    {
                        // Formats from the start point to the caret, which now follows the
                        // inserted text. A formatting failure is ignored so the paste itself
                        // stays.
                        activeLine.SmartFormat(activeLine2);
                    }
                    catch
                    {
                    }

                    // Formatting creates a new snapshot. The tracking span is resolved against
                    // this snapshot, so it still covers the pasted text.
                    tsFixedHistory = _view.TextBuffer.CurrentSnapshot;
                }

                if (_super != null)
                {
                    // The timer must exist before RemoveMarkerService, because that method reads
                    // _omitingEventsTimer.IsEnabled.
                    this.CreateOmitingEventsTimer();
                    if (_superPasted)
                    {
                        this.RemoveMarkerService();
                    }

                    // Marks the newly pasted text. Any earlier marks were removed just above, so
                    // only this paste is shown.
                    _super.AddSpan(0, new SnapshotSpan(tsFixedHistory, (Span)pasteTrackingSpan.GetSpan(tsFixedHistory)));
                    _superPasted = true;
                    // The marks are cleared by the timer about 5 seconds after the last paste,
                    // unless something dismisses them sooner.
                    this.RestartOmitingEventsTimer();
                }

                // Moves the caret to the end of the pasted span as it stands after formatting.
                _view.Caret.MoveTo(new SnapshotPoint(tsFixedHistory, (pasteTrackingSpan.GetSpan(tsFixedHistory)).End.Position));
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            finally
            {
                // The context is closed only if Open succeeded, so a failure before it opened is
                // not followed by a Close.
                if (pasteUndo != null && pasteUndo.IsOpen)
                {
                    pasteUndo.Close();
                }
            }
        }
        else
        {
            tsFixedHistory = _view.TextBuffer.CurrentSnapshot;
            foreach (SnapshotSpan snapshotSpan2 in _view.Selection.SelectedSpans)
            {
                // EdgeInclusive lets each span grow to cover the replacement text written into it.
                ITrackingSpan pasteTrackingSpan = tsFixedHistory.CreateTrackingSpan(snapshotSpan2.Span, SpanTrackingMode.EdgeInclusive);
                _pastedSpans.Add(pasteTrackingSpan);
            }

            UndoContext pasteUndo2 = PackageServices.GetDte().UndoContext;
            try
            {
                pasteUndo2.Open("Paste '" + (txtToPaste.Length > 100 ? txtToPaste.Substring(0, 100) : txtToPaste) + "'", false);
                ITextEdit textEdit = _view.TextBuffer.CreateEdit();
                // All replacements go into one edit against one snapshot, so every span position
                // comes from the same unedited text.
                foreach (ITrackingSpan ttsSpan in _pastedSpans)
                {
                    textEdit.Replace(ttsSpan.GetSpan(tsFixedHistory), txtToPaste);
                }

                textEdit.Apply();
                tsFixedHistory = _view.TextBuffer.CurrentSnapshot;
                if (_super != null)
                {
                    this.CreateOmitingEventsTimer();
                    if (_superPasted)
                    {
                        this.RemoveMarkerService();
                    }

                    foreach (ITrackingSpan ttsSpan in _pastedSpans)
                    {
                        _super.AddSpan(0, new SnapshotSpan(tsFixedHistory, (Span)ttsSpan.GetSpan(tsFixedHistory)));
                    }

                    _superPasted = true;
                    this.RestartOmitingEventsTimer();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            finally
            {
                if (pasteUndo2 != null && pasteUndo2.IsOpen)
                {
                    pasteUndo2.Close();
                }
            }
        }

        this.AttachMarkersEvents();
    }

    /// <summary>
    /// The omiting events timer tick.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private void OmitingEventsTimerTick(object sender, EventArgs e)
    {
        try
        {
            // While the panel is shown, the caret and buffer handlers stay attached so the panel
            // can still be dismissed.
            if (!_isShowed)
            {
                this.DetachMarkersEvents();
            }

            if (_superPasted)
            {
                this.RemoveMarkerService();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The remove marker service.
    /// </summary>
    private void RemoveMarkerService()
    {
        if (_super != null)
        {
            if (_omitingEventsTimer.IsEnabled)
            {
                _omitingEventsTimer.Stop();
            }

            _super.ClearSlot(0);
            _superPasted = false;
        }
    }

    /// <summary>
    /// The show adornment.
    /// </summary>
    private void ShowAdornment()
    {
        // Hiding first ensures the adornment is never in the layer twice.
        if (_isShowed)
        {
            this.HideAdornment();
        }

        // Settings are stored as percentages and used as 0–1 factors. For example, 80 becomes 0.8.
        _adornment.Resources["opacityNonhovered"] = Settings.Default.SCP_Opacity / 100d;
        _adornment.Resources["scaleDownFactor"] = Settings.Default.SCP_ScaleDownFactor / 100d;
        _adornment.historyToggle.SetMinimized(_isHistoryExpanded);
        _adornment.itemList.Visibility = _adornment.historyToggle.GetMinimized() ? Visibility.Visible : Visibility.Collapsed;
        if (_historyProvider.Items.Count > 0)
        {
            _adornment.emptyText.Visibility = Visibility.Collapsed;
        }

        _adornment.footerText.Text = _historyProvider.GetCurrentDisplay();
        _adornment.ApplyTheme();
        // The adornment is attached to a span of the whole snapshot and is removed only by its
        // tag.
        SnapshotSpan span = new SnapshotSpan(_view.TextSnapshot, 0, _view.TextSnapshot.Length);
        _adornmentLayer.AddAdornment(span, "CS14SuperCopyPaste", _adornment);
        _isShowed = true;
        // The command filter marker and the number key arming of this view follow its expanded
        // history list ("minimized" set means the list is shown): AdornmentRefreshed follows the
        // toggle, DetachUIEditEvents turns both off.
        PackageServices.GetPackage().GetCommandFilter().MarkerOn(_editorAdaptersFactoryService.GetViewAdapter(_view), _adornment.historyToggle.GetMinimized());
        if (_currentGetter != null)
        {
            _currentGetter.IsArmed = _adornment.historyToggle.GetMinimized();
        }

        this.AttachMarkersEvents();
    }

    /// <summary>
    /// The hide adornment.
    /// </summary>
    private void HideAdornment()
    {
        this.DetachUIEditEvents();
        _adornmentLayer.RemoveAdornmentsByTag("CS14SuperCopyPaste");
    }

    /// <summary>
    /// Attaches the marker events.
    /// </summary>
    private void AttachMarkersEvents()
    {
        // The flag prevents a second subscription. Removal with a new delegate instance works
        // because delegates for the same target and method compare equal.
        if (_markersServiceForced == false)
        {
            _markersServiceForced = true;
            _view.Caret.PositionChanged += new EventHandler<CaretPositionChangedEventArgs>(this.CaretPositionChanged);
            _view.TextBuffer.Changing += new EventHandler<TextContentChangingEventArgs>(this.TextBufferChanging);
            if (_currentGetter != null)
            {
                _currentGetter.NumberPressed += new EventHandler<NumberKeyProcessor.NumberKeyEventArgs>(this.NumberKeyPressed);
            }
        }
    }

    /// <summary>
    /// Detaches the marker events.
    /// </summary>
    private void DetachMarkersEvents()
    {
        if (_markersServiceForced == true)
        {
            _markersServiceForced = false;
            _view.Caret.PositionChanged -= new EventHandler<CaretPositionChangedEventArgs>(this.CaretPositionChanged);
            _view.TextBuffer.Changing -= new EventHandler<TextContentChangingEventArgs>(this.TextBufferChanging);
            if (_currentGetter != null)
            {
                _currentGetter.NumberPressed -= new EventHandler<NumberKeyProcessor.NumberKeyEventArgs>(this.NumberKeyPressed);
            }
        }
    }

    /// <summary>
    /// The caret position changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void CaretPositionChanged(object sender, CaretPositionChangedEventArgs e)
    {
        try
        {
            // Any caret move while the handlers are attached dismisses the panel and the pasted
            // marks.
            this.Dismiss();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The text buffer changing.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void TextBufferChanging(object sender, TextContentChangingEventArgs e)
    {
        try
        {
            // Any buffer edit while the handlers are attached dismisses the panel and the pasted
            // marks.
            this.Dismiss();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Help Methods

    /// <summary>
    /// The adornment_ loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void AdornmentLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            this.SetAdornmentPosition();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Sets the adornment position.
    /// </summary>
    private void SetAdornmentPosition()
    {
        double adornmentHeight = _adornment.DesiredSize.Height;
        double adornmentWidth = _adornment.DesiredSize.Width;

        // The panel is placed at the bottom-right of the viewport and clamped to its top and left
        // edges. For example, with ViewportBottom 600 and height 200, top is 400. With height 800,
        // top becomes ViewportTop.
        double top = _view.ViewportBottom - adornmentHeight;
        if (top < _view.ViewportTop)
        {
            top = _view.ViewportTop;
        }

        double left = _view.ViewportRight - adornmentWidth;
        if (left < 0)
        {
            left = 0;
        }

        Canvas.SetTop(_adornment, top);
        Canvas.SetLeft(_adornment, left);
    }

    /// <summary>
    /// The detach ui edit events.
    /// </summary>
    private void DetachUIEditEvents()
    {
        _isShowed = false;
        PackageServices.GetPackage().GetCommandFilter().MarkerOn(_editorAdaptersFactoryService.GetViewAdapter(_view), false);
        if (_currentGetter != null)
        {
            _currentGetter.IsArmed = false;
        }

        // While pasted marks exist, the caret and buffer handlers stay attached, so the next caret
        // move or edit removes the marks.
        if (!_superPasted)
        {
            this.DetachMarkersEvents();
        }
    }

    /// <summary>
    /// The adornment_ unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void AdornmentUnloaded(object sender, RoutedEventArgs e)
    {
        try
        {
            this.DetachUIEditEvents();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Disposing

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    protected void Dispose2(bool disposing)
    {
        if (!this._disposed)
        {
            // Only the threading timer is disposed here, and a second call does nothing.
            if (disposing && _foundGetterTimer != null)
            {
                _foundGetterTimer.Dispose();
            }

            this._disposed = true;
        }
    }

    /// <summary>
    /// Releases the resources.
    /// </summary>
    public void Dispose()
    {
        this.Dispose2(true);
    }

    #endregion

    /// <summary>
    /// Creates the omiting events timer.
    /// </summary>
    private void CreateOmitingEventsTimer()
    {
        if (this._omitingEventsTimer == null)
        {
            // This DispatcherTimer constructor starts the timer straight away. Stop keeps it idle
            // until RestartOmitingEventsTimer.
            this._omitingEventsTimer = new DispatcherTimer(TimeSpan.FromSeconds(5d), DispatcherPriority.ApplicationIdle, this.OmitingEventsTimerTick, Dispatcher.CurrentDispatcher);
            this._omitingEventsTimer.Stop();
        }
    }

    /// <summary>
    /// Restarts the omiting events timer.
    /// </summary>
    private void RestartOmitingEventsTimer()
    {
        if (this._omitingEventsTimer != null)
        {
            // Stopping before Start resets the interval, so the full 5 seconds count from the
            // latest paste.
            if (this._omitingEventsTimer.IsEnabled)
            {
                this._omitingEventsTimer.Stop();
            }

            this._omitingEventsTimer.Start();
        }
    }
}

#endregion

#region Tags

/// <summary>
/// Code element of a type declaration with its base types.
/// </summary>
internal partial class TypeDeclarationWrapper : CodeModelElement, CodeModelContext, IEventDeclaration
{
    /// <summary>
    /// The base type name.
    /// </summary>
    protected string BaseTypeName = "Object";

    /// <summary>
    /// The interfaces.
    /// </summary>
    private List<string> Interfaces = new List<string>();

    /// <summary>
    /// The children.
    /// </summary>
    private List<CodeModelElement> Children = new List<CodeModelElement>();

    /// <summary>
    /// The property types.
    /// </summary>
    private Dictionary<string, string> PropertyTypes = new Dictionary<string, string>();

    /// <summary>
    /// The method types.
    /// </summary>
    private Dictionary<string, string> MethodTypes = new Dictionary<string, string>();

    /// <summary>
    /// The elements.
    /// </summary>
    private List<HighlightNode> Elements = new List<HighlightNode>();

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeDeclarationWrapper"/> class.
    /// </summary>
    /// <param name="syntaxNode">The syntax node.</param>
    /// <param name="name">The name.</param>
    /// <param name="parent">The parent.</param>
    /// <param name="document">The document.</param>
    private TypeDeclarationWrapper(SyntaxNode syntaxNode, SyntaxToken name, CodeModelContext parent, EditorDocumentBase document)
        : base(syntaxNode, parent, document)
    {
        this.SetName(name.Text);
        this.SetElementSpan(name.Span);
        this.SetAccess(AccessModifier.Internal);
        this.SetText(name.Text);
        this.SetIsImplicit(true);
    }

    /// <summary>
    /// Gets the base type name.
    /// </summary>
    /// <returns>
    /// The string.
    /// </returns>
    public string GetBaseTypeName()
    {
        return BaseTypeName;
    }

    /// <summary>
    /// Gets the interfaces.
    /// </summary>
    /// <returns>
    /// The List string.
    /// </returns>
    public List<string> GetInterfaces()
    {
        return Interfaces;
    }

    /// <summary>
    /// Gets the members.
    /// </summary>
    /// <returns>
    /// The children.
    /// </returns>
    public List<CodeModelElement> GetMembers()
    {
        return Children;
    }

    /// <summary>
    /// Gets the property types.
    /// </summary>
    /// <returns>
    /// The Dictionary string, string.
    /// </returns>
    public Dictionary<string, string> GetPropertyTypes()
    {
        return PropertyTypes;
    }

    /// <summary>
    /// Gets the method types.
    /// </summary>
    /// <returns>
    /// The Dictionary string, string.
    /// </returns>
    public Dictionary<string, string> GetMethodTypes()
    {
        return MethodTypes;
    }

    /// <summary>
    /// Gets the entries.
    /// </summary>
    /// <returns>
    /// The entries.
    /// </returns>
    public List<HighlightNode> GetEntries()
    {
        return Elements;
    }

    /// <summary>
    /// Sets the entries.
    /// </summary>
    /// <param name="entries">The entries.</param>
    public void SetEntries(List<HighlightNode> entries)
    {
        Elements = entries;
    }

    /// <summary>
    /// Reads the base list of a C# type declaration.
    /// </summary>
    /// <param name="baseList">The base list.</param>
    /// <param name="memberModel">The member model.</param>
    private void ReadBaseList(BaseListSyntax baseList, CodeModelContext memberModel)
    {
        if (baseList != null)
        {
            if (baseList.Types.Count > 0)
            {
                Dictionary<string, string> fieldNames = new Dictionary<string, string>();
                CodeModelContext currTag = memberModel;
                // Walks up the parent chain and stops at an ItemRegistry. For a repeated key, the
                // nearest entry is kept because the first one added wins.
                while (currTag != null)
                {
                    if (currTag is IInheritedMembers)
                    {
                        foreach (var oKV in (currTag as IInheritedMembers).GetSettings())
                        {
                            if (fieldNames.ContainsKey(oKV.Key) == false)
                            {
                                fieldNames.Add(oKV.Key, oKV.Value);
                            }
                        }
                    }

                    currTag = currTag is ItemRegistry ? null : (currTag as CodeModelElement).GetParent();
                }

                // Only the first listed type can become the base class. Later types are always
                // interfaces. The first also counts as an interface when it is "I" plus an
                // uppercase letter: "IDisposable" is an interface, while "Item" becomes the base
                // type.
                for (int i = 0; i < baseList.Types.Count; i++)
                {
                    string name = baseList.Types[i].Type.ToString();
                    if (i > 0)
                    {
                        this.GetInterfaces().Add(name);
                    }
                    else if (name.StartsWith("I") && name.Length > 1 && char.IsUpper(name[1]))
                    {
                        this.GetInterfaces().Add(name);
                    }
                    else
                    {
                        BaseTypeName = name;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the inherits and implements statements of a Visual Basic type declaration.
    /// </summary>
    /// <param name="inherits">The inherits.</param>
    /// <param name="implements">The implements.</param>
    private void ReadVbInheritance(Microsoft.CodeAnalysis.SyntaxList<Microsoft.CodeAnalysis.VisualBasic.Syntax.InheritsStatementSyntax>? inherits, Microsoft.CodeAnalysis.SyntaxList<Microsoft.CodeAnalysis.VisualBasic.Syntax.ImplementsStatementSyntax>? implements)
    {
        // Only the first type of the first Inherits statement is used as the base type. Every
        // Implements type is added as an interface.
        if (inherits.HasValue)
        {
            if (inherits.Value.Count > 0)
            {
                if (inherits.Value[0].Types.Count > 0)
                {
                    BaseTypeName = inherits.Value[0].Types[0].ToString();
                }
            }
        }

        if (implements.HasValue)
        {
            if (implements.Value.Count > 0)
            {
                foreach (var imp in implements.Value)
                {
                    foreach (var part in imp.Types)
                    {
                        this.GetInterfaces().Add(part.ToString());
                    }
                }
            }
        }
    }
}

/// <summary>
/// The icon names.
/// </summary>
internal static class IconNames
{
    /// <summary>
    /// Gets the icon file name.
    /// </summary>
    /// <param name="resBase">The res base.</param>
    /// <returns>
    /// The string.
    /// </returns>
    public static string GetIconFileName(int resBase)
    {
        // A resBase of 0 picks one icon name, and any other value picks the other.
        return string.Format("{0}.ico", resBase == 0 ? "~vs11L" : "~vs11D");
    }
}

#endregion

#region TagPathPaster

    /// <summary>
    /// The element image item.
    /// </summary>
internal sealed class ElementImageItem : NotifyPropertyChangedBase2
{
    /// <summary>
    /// The element image view.
    /// </summary>
    private ElementImageView _elImageUI;

    /// <summary>
    /// The code element.
    /// </summary>
    private CodeModelElement _codeElement;

    /// <summary>
    /// The image source.
    /// </summary>
    private string _imgSrc = string.Empty;

    /// <summary>
    /// The go to end tag image source.
    /// </summary>
    private string _goToEndTagImgSrc = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementImageItem"/> class.
    /// </summary>
    private ElementImageItem()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementImageItem"/> class.
    /// </summary>
    /// <param name="codeElement">The code element.</param>
    /// <param name="imgSrc">The img src.</param>
    /// <param name="goToEndTagImgSrc">The go to end tag img src.</param>
    public ElementImageItem(CodeModelElement codeElement, string imgSrc, string goToEndTagImgSrc)
    {
        this.CodeElement = codeElement;
        this.ImgSrc = imgSrc;
        this.GoToEndTagImgSrc = goToEndTagImgSrc;
    }

    #region OnPropertyChanged Implementation

    /// <summary>
    /// Gets or sets the img src.
    /// </summary>
    /// <value>The img src.</value>
    /// <returns>The string.</returns>
    public string ImgSrc
    {
        get
        {
            return _imgSrc;
        }

        // PropertyChanged is raised on every set, even when the value is the same.
        set
        {
            this._imgSrc = value;
            this.OnPropertyChanged("ImgSrc");
        }
    }

    /// <summary>
    /// Gets or sets the go to end tag img src.
    /// </summary>
    /// <returns>The string.</returns>
    /// <value>The go to end tag img src.</value>
    public string GoToEndTagImgSrc
    {
        get
        {
            return _goToEndTagImgSrc;
        }

        set
        {
            this._goToEndTagImgSrc = value;
            this.OnPropertyChanged("GoToEndTagImgSrc");
        }
    }

    /// <summary>
    /// Gets or sets the el image UI.
    /// </summary>
    /// <returns>
    /// The element image view.
    /// </returns>
    /// <value>The el image UI.</value>
    public ElementImageView ElImageUI
    {
        get
        {
            return _elImageUI;
        }

        set
        {
            this._elImageUI = value;
        }
    }

    /// <summary>
    /// Gets the code element.
    /// </summary>
    /// <value>The code element.</value>
    public CodeModelElement CodeElement
    {
        get
        {
            return _codeElement;
        }

        // Private setter, so the code element is fixed when the item is constructed.
        private set
        {
            this._codeElement = value;
        }
    }
    #endregion

    #region Setters

    /// <summary>
    /// Sets the image sources.
    /// </summary>
    /// <param name="img">The img.</param>
    /// <param name="goToEndTagImg">The go to end tag img.</param>
    public void SetImageSources(string img, string goToEndTagImg)
    {
        this.ImgSrc = img;
        this.GoToEndTagImgSrc = goToEndTagImg;
    }
    #endregion
}
#endregion
