/*
 * Ties a WPF text view to its classification format map and to three adornment layers, and keeps
 * them current as the view, the settings and the method tracker change. The constructor writes the
 * font and colour settings into the view's format map, builds the element image, end-of-block
 * detail and branch line layers, subscribes to view, outlining, package and tracker events, and
 * then calls SetParserFlag(false) on the tracker. Layout changes, recalculate requests and search
 * results start background threads through small worker objects that carry the owner and event
 * data. Refreshes are requested by posting a timer start to the view's dispatcher with an interval
 * of 5, 25 or 500, chosen by the cause. Settings that arrive while the view is hidden wait for the
 * next focus, and closing the view drops its format map from the cache, notifies refresh listeners
 * and undoes the subscriptions.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Operations;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

using System.Threading;

/// <summary>
/// Keeps the classification formatting and the adornment layers of a text view up to date.
/// </summary>
internal sealed partial class ClassificationTextViewManager
{
    #region Member Variables
    /// <summary>
    /// Taken from the view cache for this view; its parse mode gates layout handling, and its
    /// events drive recalculation and search results.
    /// </summary>
    private BufferMethodTracker m_methodTracker;
    private EobDetailsAdornmentLayer m_eobDetailsLayer;
    private ElementImagesAdornmentLayer m_elementImagesLayer;
    private BranchLineLayer m_branchLineLayer;
    private IClassificationFormatMap m_classificationFormatMap;
    private IClassificationTypeRegistryService m_classificationTypeRegistry;
    private IOutliningManager m_outlineManager;
    private IWpfTextView m_textView;
    private FlagSet m_flagSet;
    private IEditorOperations m_editorOps;
    private Dispatcher _dispatcher;
    /// <summary>
    /// Stopped on each of its ticks, so one tick starts one refresh thread.
    /// </summary>
    private DispatcherTimer m_resetTimer;
    /// <summary>
    /// Multicast list of refresh listeners, changed only through the compare-and-swap loops below
    /// and invoked once when the view closes.
    /// </summary>
    private EventHandler m_TextMarkersChanged;
    /// <summary>
    /// Set together with m_pendingFlagSet when settings arrive for a hidden view; cleared on the
    /// next GotAggregateFocus, which applies the held flags.
    /// </summary>
    private bool m_wasUIHiddenDueToDocSwitch;
    private FlagSet m_pendingFlagSet;
    /// <summary>
    /// Extent of the last single reformatted line that scheduled a refresh, so another layout of
    /// that same extent does not schedule again.
    /// </summary>
    private SnapshotSpan m_LastCodeMapLine;
    /// <summary>
    /// Set when a refresh worker is started; requests that arrive while it stays set return without
    /// starting another thread.
    /// </summary>
    private bool m_NextRecalculateRequest;
    /// <summary>
    /// Holds the three layers in the order they are added below; settings, clearing and span
    /// changes are sent to each layer in this order.
    /// </summary>
    private List<AdornmentLayerBase> _layers = new List<AdornmentLayerBase>();
    /// <summary>
    /// Starts at -1 so the first handled layout always counts as a caret line change, since a line
    /// number is never below 0.
    /// </summary>
    private int m_LastLineNumber = -1;
    #endregion

    #region Constructors
    /// <summary>
    /// Creates the manager for the given text view.
    /// </summary>
    public ClassificationTextViewManager(IWpfTextView textView, IOutliningManagerService outlineManagerService, IClassificationTypeRegistryService classificationTypeRegistry, IEditorOperationsFactoryService editorOperationsService, FlagSet flagSet)
    {
        TextView = textView;
        m_editorOps = editorOperationsService.GetEditorOperations(textView);
        m_outlineManager = outlineManagerService.GetOutliningManager(textView);
        m_classificationFormatMap = PackageServices.GetFormatCache().GetFormatMap(textView);
        m_classificationTypeRegistry = classificationTypeRegistry;
        // Needs the format map and type registry assigned above; it runs before m_flagSet is
        // stored.
        SetFormattingFromSettings();

        m_flagSet = flagSet;
        _dispatcher = this.TextView.VisualElement.Dispatcher;
        m_methodTracker = ViewCacheAccessor.GetViewCache(this.TextView);

        // All three layers share the flag set, editor operations and outlining manager; only the
        // branch line layer also receives the tracker.
        m_elementImagesLayer = new ElementImagesAdornmentLayer(textView, flagSet, m_editorOps, m_outlineManager);
        m_eobDetailsLayer = new EobDetailsAdornmentLayer(textView, flagSet, m_editorOps, m_outlineManager, m_classificationFormatMap);
        m_branchLineLayer = new BranchLineLayer(textView, flagSet, m_editorOps, m_outlineManager, m_methodTracker);
        _layers.Add(m_elementImagesLayer);
        _layers.Add(m_eobDetailsLayer);
        _layers.Add(m_branchLineLayer);

        // Subscribing happens after all layers exist, because the handlers iterate _layers.
        SubscribeEvents();
        m_methodTracker.SetParserFlag(false);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets view this manager is anchored on
    /// </summary>
    private IWpfTextView TextView
    {
        get { return m_textView; }
        set { m_textView = value; }
    }

    /// <summary>
    /// Adds a handler that is notified when the text view closes.
    /// </summary>
    public void AddRefreshListener(EventHandler value)
    {
        // Lock-free add: combine with the value last read and swap it in only if the field still
        // holds that value; if another thread changed it meanwhile, CompareExchange returns the
        // newer list and the loop retries on it.
        EventHandler TextMarkersChanged = m_TextMarkersChanged;
        EventHandler TextMarkersChanged2;
        do
        {
            TextMarkersChanged2 = TextMarkersChanged;
            EventHandler value2 = (EventHandler)Delegate.Combine(TextMarkersChanged2, value);
            TextMarkersChanged = Interlocked.CompareExchange<EventHandler>(ref m_TextMarkersChanged, value2, TextMarkersChanged2);
        }
        while (TextMarkersChanged != TextMarkersChanged2);
    }

    /// <summary>
    /// Removes a handler added with AddRefreshListener
    /// </summary>
    public void RemoveRefreshListener(EventHandler value)
    {
        // Same retry loop with Delegate.Remove; removing a handler that is not in the list leaves
        // the list unchanged.
        EventHandler TextMarkersChanged = m_TextMarkersChanged;
        EventHandler TextMarkersChanged2;
        do
        {
            TextMarkersChanged2 = TextMarkersChanged;
            EventHandler value2 = (EventHandler)Delegate.Remove(TextMarkersChanged2, value);
            TextMarkersChanged = Interlocked.CompareExchange<EventHandler>(ref m_TextMarkersChanged, value2, TextMarkersChanged2);
        }
        while (TextMarkersChanged != TextMarkersChanged2);
    }

    private void RaiseTextMarkersChanged()
    {
        // Reads the field once into a local, so a removal on another thread between the null check
        // and the call cannot leave the call on null.
        EventHandler TextMarkersChanged = m_TextMarkersChanged;
        if (TextMarkersChanged != null)
        {
            TextMarkersChanged(this, new EventArgs());
        }
    }
    #endregion

    #region Public Member functions
    /// <summary>
    /// Applies the settings now, or when the view becomes visible again.
    /// </summary>
    public void ApplySettings(FlagSet flagSet)
    {
        // A visible view gets the settings at once; otherwise only the latest flag set is kept,
        // since each hidden call overwrites the pending one.
        if (this.TextView.VisualElement.IsVisible)
        {
            ReallyApplySettings(flagSet);
            return;
        }

        m_pendingFlagSet = flagSet;
        m_wasUIHiddenDueToDocSwitch = true;
    }
    #endregion

    #region Private Member functions
    /// <summary>
    /// Reformats first, then reattaches each layer's tagger with the new flags, then stores them as
    /// current.
    /// </summary>
    private void ReallyApplySettings(FlagSet flagSet)
    {
        SetFormattingFromSettings();
        foreach (AdornmentLayerBase layer in _layers)
            layer.AttachTagger(flagSet);
        m_flagSet = flagSet;
        m_methodTracker.SetParserFlag(false);
    }

    /// <summary>
    /// Handles when the layout is changed.
    /// </summary>
    private void m_textView_LayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
    {
        // Bundles this manager and the event arguments so the worker thread below can reach both.
        LayoutChangeContext context = new LayoutChangeContext();
        context.owner = this;
        context.layoutArgs = e;
        try
        {
            // Nothing is drawn or scheduled until the tracker reports Ready.
            if (m_methodTracker == null || m_methodTracker.GetParseMode() != TrackerState.Ready)
            {
                return;
            }

            // While activation is blocked, each layer's adornments are removed and no refresh is
            // scheduled.
            if (PackageServices.Activation == ActivationState.Blocked)
            {
                foreach (AdornmentLayerBase layer in _layers)
                    layer.ClearAdornments();
                return;
            }

            // A worker thread is started only when lines were newly formatted or reformatted; the
            // refresh scheduling below runs either way.
            if (e.NewOrReformattedSpans != null && e.NewOrReformattedSpans.Count > 0)
            {
                LayoutChangeWorker worker = new LayoutChangeWorker { context = context, thread = null };
                worker.thread = new Thread(new ThreadStart(worker.Run));
                worker.thread.Start();
            }

            // Stays 0 when the caret line cannot be read, which still differs from the initial -1.
            int CursorLineNumber = 0;
            try
            {
                CursorLineNumber = this.TextView.Caret.Position.BufferPosition.GetContainingLine().LineNumber;
            }
            catch
            {
                DebugLog.LogMessageAt(LogLevel.Info, "Cannot get line number");
            }

            if (CursorLineNumber != m_LastLineNumber)
            {
                m_LastLineNumber = CursorLineNumber;
                TimerTick(25);
            }
            else if (e.VerticalTranslation || e.HorizontalTranslation)
            {
                TimerTick(25);
            }
            else if (e.TranslatedLines.Count > 0)
            {
                TimerTick(25);
            }
            else if (e.NewOrReformattedLines.Count > 0)
            {
                if (e.NewOrReformattedLines.Count == 1)
                {
                    ITextViewLine line = e.NewOrReformattedLines[0];

                    // SnapshotSpan equality compares snapshot and span, so after an edit the same
                    // line on a new snapshot counts as a new extent.
                    if (m_LastCodeMapLine != line.Extent)
                    {
                        m_LastCodeMapLine = line.Extent;
                        TimerTick(500);
                    }
                }
                else
                {
                    TimerTick(500);
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure is logged here, so the handler never throws back into the editor's
            // layout pass.
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Does not tick itself: it posts ScheduleContext.StartTimer with the interval at Render
    /// priority, so the timer is started on the view's UI thread.
    /// </summary>
    private void TimerTick(int intermediateTimerInterval)
    {
        ScheduleContext context = new ScheduleContext();
        context.owner = this;
        context.interval = intermediateTimerInterval;
        TextView.VisualElement.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(context.StartTimer));
    }

    /// <summary>
    /// Stopping first keeps the timer from firing again while the refresh thread runs.
    /// </summary>
    private void OnResetTimerTick(object sender, EventArgs e)
    {
        RefreshTimerWorker worker = new RefreshTimerWorker { owner = this };
        if (m_resetTimer != null)
            m_resetTimer.Stop();

        worker.thread = null;
        worker.thread = new Thread(new ThreadStart(worker.Run));
        worker.thread.Start();
    }

    /// <summary>
    /// Subscribe events to private delegate functions. 
    /// </summary>
    private void SubscribeEvents()
    {
        // Each subscription here has a matching removal in UnsubscribeEvents; keep the two lists
        // paired when adding one.
        PackageServices.GetPackage().CsOptionsChanged += new EventHandler(OnClassificationFormatChanged);
        m_methodTracker.AddChanged(new EventHandler(m_methodTracker_RecalculateRequest));
        m_methodTracker.CreateEventListener_TaggerIsStillNeeded(new EventHandler<SearchEventArgs>(m_methodTracker_SearchResults));
        this.TextView.LayoutChanged += new EventHandler<TextViewLayoutChangedEventArgs>(m_textView_LayoutChanged);
        this.TextView.Closed += new EventHandler(m_textView_Closed);
        this.TextView.GotAggregateFocus += new EventHandler(m_textView_GotAggregateFocus);

        // The outlining manager may be null; the same check guards the removal.
        if (m_outlineManager != null)
        {
            m_outlineManager.RegionsCollapsed += m_outlining_RegionsCollapsed;
        }
    }

    void m_outlining_RegionsCollapsed(object sender, RegionsCollapsedEventArgs e)
    {
        try
        {
            // Defers the span update to the dispatcher at Render priority instead of running it
            // inside the outlining event.
            this.TextView.VisualElement.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render,
            new Action(this.UpdateHighlightSpans));
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Unsubscribe events to private delegate functions. 
    /// </summary>
    private void UnsubscribeEvents()
    {
        // For C# events, a new delegate with the same target and method equals the one added, so
        // -= here removes the earlier handler.
        PackageServices.GetPackage().CsOptionsChanged -= new EventHandler(OnClassificationFormatChanged);
        m_methodTracker.RemoveChanged(new EventHandler(m_methodTracker_RecalculateRequest));
        m_methodTracker.DeleteEventListener_TaggerIsStillNeeded(new EventHandler<SearchEventArgs>(m_methodTracker_SearchResults));
        this.TextView.LayoutChanged -= new EventHandler<TextViewLayoutChangedEventArgs>(m_textView_LayoutChanged);
        this.TextView.Closed -= new EventHandler(m_textView_Closed);
        this.TextView.GotAggregateFocus -= new EventHandler(m_textView_GotAggregateFocus);

        if (m_outlineManager != null)
        {
            m_outlineManager.RegionsCollapsed -= m_outlining_RegionsCollapsed;
        }
    }

    /// <summary>
    /// Handles the event when a recalculate is requested
    /// </summary>
    /// <param name="sender">the sender of this event</param>
    /// <param name="argx">event arguments</param>
    private void m_methodTracker_RecalculateRequest(object sender, EventArgs argx)
    {
        // Requests are ignored while the tracker has no top-level nodes.
        if (m_methodTracker == null || m_methodTracker.GetTopLevelNodes() == null || m_methodTracker.GetTopLevelNodes().Count == 0)
            return;
        if (m_NextRecalculateRequest) return;

        // Set before the thread starts, so any later request returns at the check above.
        m_NextRecalculateRequest = true;
        try
        {
            RefreshWorker worker = new RefreshWorker { owner = this, thread = null };
            worker.thread = new Thread(new ThreadStart(worker.Run));
            worker.thread.Start();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// The pair and span workers run on separate threads that are not awaited; both may run at
    /// once, and the refresh below is scheduled right away.
    /// </summary>
    private void m_methodTracker_SearchResults(object sender, SearchEventArgs e)
    {
        ResultsContext context = new ResultsContext();
        context.owner = this;
        context.args = e;
        try
        {
            if (e.tags != null)
            {
                ResultsPairWorker pairWorker = new ResultsPairWorker { context = context, thread = null };
                pairWorker.thread = new Thread(new ThreadStart(pairWorker.Run));
                pairWorker.thread.Start();
            }
            if (e.document != null)
            {
                ResultsSpanWorker spanWorker = new ResultsSpanWorker { context = context, thread = null };
                spanWorker.thread = new Thread(new ThreadStart(spanWorker.Run));
                spanWorker.thread.Start();
            }
            // A complete search schedules a refresh at 5, a partial one at 500.
            TimerTick(e.isComplete ? 5 : 500);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Perform tasks required when text view is closing
    /// </summary>
    private void m_textView_Closed(object sender, EventArgs e)
    {
        try
        {
            // The cache forgets this view's format map
            PackageServices.GetFormatCache().RemoveView(this.TextView);

            // Listeners are notified while the view's event subscriptions are still in place;
            // unsubscribing comes last.
            RaiseTextMarkersChanged();

            UnsubscribeEvents();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void m_textView_GotAggregateFocus(object sender, EventArgs e)
    {
        try
        {
            if (m_wasUIHiddenDueToDocSwitch)
            {
                // Cleared before applying, so if ReallyApplySettings throws, the failure is logged
                // and the next focus does not retry it.
                m_wasUIHiddenDueToDocSwitch = false;
                ReallyApplySettings(m_pendingFlagSet);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Sets highlight colours. This will most likely trigger tag reloading as well
    /// </summary>
    private void SetFormattingFromSettings()
    {
        try
        {
            // Read once so every class in the batch uses the same theme.
            bool dark = ThemeHelper.IsDarkTheme();
            // All classes are set in one batch update of the view's map, so the view reformats once.
            // The finally block closes the batch even if one class fails.
            PackageServices.GetFormatCache().BeginBatch(this.TextView);
            // Each class is set by its own call; an unregistered type is logged and skipped, while
            // an exception stops the remaining classes and is logged below.
            SetClassFormatting("CS14ClassDefClassification", "ClassNames", dark);
            SetClassFormatting("CS14MethodPrvDefClassification", "MethodPrvNames", dark);
            SetClassFormatting("CS14MethodPubDefClassification", "MethodPubNames", dark);
            SetClassFormatting("CS14CtrDefClassification", "CtrNames", dark);
            SetClassFormatting("CS14PropDefClassification", "PropNames", dark);
            SetClassFormatting("CS14RegionDefClassification", "RegionNames", dark);
            SetClassFormatting("CS14AttributeClassification", "Attributes", dark);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
        finally
        {
            PackageServices.GetFormatCache().EndBatch(this.TextView);
        }
    }


    /// <summary>
    /// Do set highlight colours. This will most likely trigger tag reloading as well
    /// </summary>
    /// <param name="classificationTypeName">the classification name to set colours</param>
    /// <param name="settingNamePrefix">the name of the class in settings</param>
    private void SetClassFormatting(String classificationTypeName, String settingNamePrefix, bool dark)
    {
        // Builds the settings key as "EVE_" + prefix + name, for example prefix "ClassNames" and
        // name "Bold" give "EVE_ClassNamesBold". Each value is cast to the type the caller
        // expects, and a failed cast propagates to SetFormattingFromSettings.
        Func<String, object> settingValueGetterDelegate = 
            (string classificationSettingName) => SyvoRix.CodeSMART.Features.EVE.Settings.Default[string.Format("{0}{1}{2}", "EVE_", settingNamePrefix, classificationSettingName)];

        IClassificationType classType = m_classificationTypeRegistry.GetClassificationType(classificationTypeName);
        if (classType == null)
        {
            DebugLog.LogFormat("_SetFormattingFromSettings: could not get {0} classification type", new object[] { classificationTypeName });
            return;
        }
        // Anything the user has not overridden falls back to the view's default text properties.
        TextFormattingRunProperties defaultClasses = m_classificationFormatMap.DefaultTextProperties;
        FontStyle italicFontStyle = (bool)settingValueGetterDelegate("Italic") ? FontStyles.Italic : defaultClasses.Typeface.Style;
        FontWeight boldFontWeight = (bool)settingValueGetterDelegate("Bold") ? FontWeights.Bold : defaultClasses.Typeface.Weight;
        // Size is a percentage of the default em size: with UserSize true, Size 120 and a default
        // of 13, the result is 120 / 100.0 * 13 = 15.6; with UserSize false the factor is 100 and
        // the default size is kept.
        double fontRenderingSize = (((bool)settingValueGetterDelegate("UserSize")) ? ((int)settingValueGetterDelegate("Size")) : 100) / 100.0 * defaultClasses.FontRenderingEmSize;
        FontFamily argFontFamily;
        if ((bool)settingValueGetterDelegate("UserTypeface"))
        {
            String fontSettingValue = (String)settingValueGetterDelegate("Typeface");
            // An empty typeface setting falls back to the default family even when UserTypeface is
            // on.
            argFontFamily = fontSettingValue.Length > 0 ? new FontFamily(fontSettingValue) : defaultClasses.Typeface.FontFamily;
        }
        else
        {
            argFontFamily = defaultClasses.Typeface.FontFamily;
        }
        Brush foregroundBrush;
        if ((bool)settingValueGetterDelegate("UserColor"))
        {
            // Separate RGB triples are kept for dark and light themes, each component read as a
            // byte.
            if (dark)
            {
                foregroundBrush = new SolidColorBrush(Color.FromRgb((byte)settingValueGetterDelegate("ForeColorR_DK"), (byte)settingValueGetterDelegate("ForeColorG_DK"), (byte)settingValueGetterDelegate("ForeColorB_DK")));
            }
            else
            {
                foregroundBrush = new SolidColorBrush(Color.FromRgb((byte)settingValueGetterDelegate("ForeColorR_LT"), (byte)settingValueGetterDelegate("ForeColorG_LT"), (byte)settingValueGetterDelegate("ForeColorB_LT")));
            }
        }
        else
        {
            foregroundBrush = defaultClasses.ForegroundBrush;
        }
        // Background, stretch, hinting size, decorations, effects and culture are carried over
        // from the class's current properties, so only foreground, family, style, weight and size
        // change.
        TextFormattingRunProperties prevProps = m_classificationFormatMap.GetTextProperties(classType);
        Brush backgroundBrush = prevProps.BackgroundBrush;
        m_classificationFormatMap.SetTextProperties(classType, TextFormattingRunProperties.CreateTextFormattingRunProperties
            (foregroundBrush, backgroundBrush, new Typeface(
                                                    argFontFamily,
                                                    italicFontStyle,
                                                    boldFontWeight,
                                                    prevProps.Typeface.Stretch), fontRenderingSize, prevProps.FontHintingEmSize, prevProps.TextDecorations, prevProps.TextEffects, prevProps.CultureInfo));
    }

    private void OnClassificationFormatChanged(object sender, EventArgs e)
    {
        try
        {
            SetFormattingFromSettings();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Sends the span of the currently formatted view lines to each layer; it is reached through
    /// the dispatcher after regions collapse.
    /// </summary>
    private void UpdateHighlightSpans()
    {
        try
        {
            foreach (AdornmentLayerBase layer in _layers)
                layer.OnSpanChanged(TextView.TextViewLines.FormattedSpan);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
    #endregion

    #region Worker types
    /// <summary>
    /// Carries layout event data to LayoutChangeWorker on its thread.
    /// </summary>
    private sealed class LayoutChangeContext
    {
        public TextViewLayoutChangedEventArgs layoutArgs;
        public ClassificationTextViewManager owner;
    }

    /// <summary>
    /// Runs a worker's body on its thread; every worker goes through here.
    /// </summary>
    private static void RunGuarded(Thread thread, Action work)
    {
        try
        {
            work();
        }
        catch (ThreadAbortException)
        {
        }
        catch (Exception ex)
        {
            if (thread != null && thread.IsAlive)
                thread.Abort();
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Runs off the UI thread and, for each layer in turn, removes the secondary elements, then
    /// adds the primary ones, then applies the labeled renames.
    /// </summary>
    private sealed class ResultsSpanWorker
    {
        public Thread thread;
        public ResultsContext context;

        internal void Run()
        {
            RunGuarded(thread, () =>
            {
                foreach (AdornmentLayerBase layer in context.owner._layers)
                {
                    foreach (CodeModelElement element in context.args.document.secondarySpans)
                        layer.OnElementRemoved(element);
                    foreach (CodeModelElement element in context.args.document.primarySpans)
                        layer.OnElementAdded(element);
                    foreach (Tuple<CodeModelElement, string> renamed in context.args.document.labeledSpans)
                        layer.OnElementRenamed(renamed.Item1, renamed.Item2);
                }
            });
        }
    }

    private sealed partial class LayoutChangeWorker
    {
        /// <summary>
        /// Set after construction and before Start, since the thread is built from this worker's
        /// own Run.
        /// </summary>
        public Thread thread;
        public LayoutChangeContext context;
    }

    private sealed partial class ScheduleContext
    {
        /// <summary>
        /// Interval chosen by the caller of TimerTick: 5, 25 or 500.
        /// </summary>
        public int interval;
        public ClassificationTextViewManager owner;
    }

    private sealed partial class RefreshWorker
    {
        public Thread thread;
        public ClassificationTextViewManager owner;
    }

    private sealed partial class RefreshTimerWorker
    {
        public Thread thread;
        public ClassificationTextViewManager owner;
    }

    /// <summary>
    /// One instance is shared by the pair and span workers started for the same search event.
    /// </summary>
    private sealed class ResultsContext
    {
        public SearchEventArgs args;
        public ClassificationTextViewManager owner;
    }

    private sealed partial class ResultsPairWorker
    {
        public Thread thread;
        public ResultsContext context;
    }
    #endregion

} // End of class.
