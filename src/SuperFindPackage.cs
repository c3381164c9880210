/*
 * Hosts the SuperFind tool window. Initialize registers the commands, BuildFeatureGroups adds the
 * options page, and InitializeToolWindow wires the window's content to state kept for each result
 * set. That state lives in parallel arrays indexed by result set: status text, result offset,
 * options state, and an observable collection bound as each result list's ItemsSource. All of
 * these arrays are sized from the window's maximum result set count. SetStatusText writes to the
 * slot at the window's current index, so it does nothing until InitializeToolWindow has found
 * ToolWindow content.
 */
using System.Collections.ObjectModel;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;

internal sealed class SuperFindPackage : ToolWindowHostBase<TreeNodeItem, SearchResultItem2, ToolWindow, Pane, SearchOptions, EditorMarkerCoordinator, FindMarkerController> {
    private ProFindNavigator _searchSession;
    private FindResultsFilter _resultsModel;
    private FindOptionsState[] _resultSlots;
    private string[] _statusTexts;
    private long[] _resultOffsets;
    private ObservableCollection<ReplaceModeItem>[] _resultCollections;

    /// <summary>
    /// Gives the base the feature name and the ProFind settings object.
    /// </summary>
    public SuperFindPackage()
        : base("SuperFind", SyvoRix.CodeSMART.Features.ProFind.Settings.Default, null) {
    }

    #region Override Methods

    /// <summary>
    /// Every command except FindOptionsCommand receives this package and can reach its state
    /// through the internal accessors.
    /// </summary>
    protected override void Initialize() {
        GetCommands().Add(new SuperFindCommand(this));
        GetCommands().Add(new ResetToolWindow(this));
        GetCommands().Add(new ShowFindResultsCommand(this));
        GetCommands().Add(new CommandExclusionsComboCommand(this));
        GetCommands().Add(new TabListMenuItem(this));
        GetCommands().Add(new ToggleCommentCommand(this));
        GetCommands().Add(new FilterOutMatchesCommand(this));
        GetCommands().Add(new ExcludeMatchesCommand(this));
        GetCommands().Add(new IncludeMatchesOnlyCommand(this));
        GetCommands().Add(new ExcludeFromResultsCommand(this));
        GetCommands().Add(new CommandInclusionsCombobox(this));
        GetCommands().Add(new CopyResultsCommand(this));
        GetCommands().Add(new GoToNextMatchItem(this));
        GetCommands().Add(new GoToPreviousMatchCommand(this));
        GetCommands().Add(new RefreshCommand(this));
        GetCommands().Add(new ShowPaneCommand(this));
        GetCommands().Add(new ShowContextMenuItem(this));
        GetCommands().Add(new FeatureToggleItem(this));
        GetCommands().Add(new ExpandTreeItemsOptionsPage(this));
        GetCommands().Add(new TreeCollapseControl(this));
        GetCommands().Add(new FindTab0Command(this));
        GetCommands().Add(new FindTab1Command(this));
        GetCommands().Add(new FindTab2Command(this));
        GetCommands().Add(new FindTab3Command(this));
        GetCommands().Add(new FindTab4Command(this));
        GetCommands().Add(new FindTab5Command(this));
        GetCommands().Add(new FindTab6Command(this));
        GetCommands().Add(new FindTab7Command(this));
        GetCommands().Add(new FindTab8Command(this));
        GetCommands().Add(new FindTab9Command(this));
        GetCommands().Add(new ResultsNextTabCommand(this));
        GetCommands().Add(new CloseFindTabCommand(this));
        GetCommands().Add(new FindOptionsCommand());
    }

    /// <summary>
    /// Creates one SuperFind group holding a single general options page.
    /// </summary>
    internal override void BuildFeatureGroups() {
        FeatureGroup featureGroup = new FeatureGroup("SuperFind");
        GetGroups().Add(featureGroup);

        featureGroup.Pages().Add(new GeneralOptionsPage2());
    }

    #endregion Override Methods

    #region Data Accessors

    internal ProFindNavigator SearchSession() {
        return _searchSession;
    }

    /// <summary>
    /// Only InitializeToolWindow assigns the session, model, slots, texts and collections.
    /// </summary>
    private void SetSearchSession(ProFindNavigator value) {
        _searchSession = value;
    }

    internal FindResultsFilter ResultsModel() {
        return _resultsModel;
    }

    private void SetResultsModel(FindResultsFilter value) {
        _resultsModel = value;
    }

    internal FindOptionsState[] ResultSlots() {
        return _resultSlots;
    }

    private void SetResultSlots(FindOptionsState[] value) {
        _resultSlots = value;
    }

    internal string[] StatusTexts() {
        return _statusTexts;
    }

    private void SetStatusTexts(string[] value) {
        _statusTexts = value;
    }

    internal long[] ResultOffsets() {
        return _resultOffsets;
    }

    /// <summary>
    /// Unlike the other setters this one is internal, so other classes can swap the offsets array
    /// after initialization.
    /// </summary>
    internal void SetResultOffsets(long[] value) {
        _resultOffsets = value;
    }

    internal ObservableCollection<ReplaceModeItem>[] ResultCollections() {
        return _resultCollections;
    }

    private void SetResultCollections(ObservableCollection<ReplaceModeItem>[] value) {
        _resultCollections = value;
    }

    #endregion Data Accessors

    internal void InitializeToolWindow() {
        // Without a pane there is no content to wire yet, and a later call can retry.
        if (GetToolWindowPane() == null)
            return;

        // Runs once, because toolWindow stays set afterwards. If the content is not a ToolWindow,
        // toolWindow stays null and the next call tries again.
        if (toolWindow == null) {
            toolWindow = GetToolWindowPane().Content as ToolWindow;
            if (toolWindow != null) {
                toolWindow.Initialize();
                SetSearchSession(new ProFindNavigator(this));
                SetPrimaryData(new EditorMarkerCoordinator(this));
                SetResultsModel(new FindResultsFilter(this));
                // Every per-set array gets the same length. For example, a count of 10 gives slots
                // 0 to 9, matching the window's result sets by index.
                SetStatusTexts(new string[toolWindow.GetMaxResultSetCount()]);
                SetResultOffsets(new long[toolWindow.GetMaxResultSetCount()]);
                SetResultSlots(new FindOptionsState[toolWindow.GetMaxResultSetCount()]);
                // Fills every slot so code that indexes ResultSlots never sees null.
                for (int i = 0; i < toolWindow.GetMaxResultSetCount(); i++)
                    ResultSlots()[i] = new FindOptionsState();

                SetResultCollections(new ObservableCollection<ReplaceModeItem>[toolWindow.GetMaxResultSetCount()]);
                // Binding each result list to its own collection means items added later appear in
                // that list without rebinding. This assumes GetResultSets has at least the maximum
                // count of entries.
                for (int i = 0; i < toolWindow.GetMaxResultSetCount(); i++) {
                    ResultCollections()[i] = new ObservableCollection<ReplaceModeItem>();
                    toolWindow.GetResultSets()[i].ItemsSource = ResultCollections()[i];
                }
            }
        }
    }

    internal void SetStatusText(string text, int count) {
        if (toolWindow == null)
            return;

        // Null or empty text clears the current slot, and count is ignored.
        if (text == null || text.Length == 0) {
            StatusTexts()[toolWindow.GetCurrentIndex()] = null;
            return;
        }

        // Long text is cut to 17 characters plus "...", 20 in all; text of exactly 20 characters
        // is kept whole. For example, a 25-character search at index 2 with 5 hits becomes ' 3:
        // "first17chars..." (5x)', numbered from 1.
        int maxLength = 20;
        string shownText = text.Length > maxLength ? string.Format("{0}...", text.Substring(0, maxLength - 3)) : text;
        StatusTexts()[toolWindow.GetCurrentIndex()] = string.Format(" {0}: \"{1}\" ({2}x)", toolWindow.GetCurrentIndex() + 1, shownText, count);
    }
}
