/*
 * Hosts the Strings Review tool window. Initialize registers its ten commands. The controller,
 * marker manager, filter and results collection are built in InitializeToolWindow, which does
 * nothing until the window pane exists. Once built, the results collection is bound to the
 * window's first result set.
 */
#region Using Directives

using System.Collections.ObjectModel;

using App.CodeMap;

using SyvoRix.CodeSMART.Features.StringsReview.UI.Results;

#endregion

/// <summary>
///   Represents the Strings Review tool.
/// </summary>
internal sealed class StringsReviewPane : ToolWindowHostBase<ResultTreeItem, SearchResultItem, ToolWindow, Pane,
  DefaultOptionsPage, EditorColorMarkerManager, StringsReviewMarkerController>
{
  #region Fields.

  /// <summary>
  /// These fields stay null until InitializeToolWindow finds the window content.
  /// </summary>
  private SearchResultNavigator _controller;

  private ResultsFilter _filter;

  private ObservableCollection<ResultHeader> _results;

  /// <summary>
  /// Zero until SetSelectedId is called.
  /// </summary>
  private long _selectedId;

  #endregion

  #region Construction.

  public StringsReviewPane() :
    base("Strings Review", SyvoRix.CodeSMART.Features.StringsReview.Settings.Default, null)
  {
  }

  protected override void Initialize()
  {
    this.GetCommands().Add(new StringsReviewCommand(this));
    this.GetCommands().Add(new ShowDialogCommand(this));
    this.GetCommands().Add(new ClearFiltersCommand(this));
    this.GetCommands().Add(new ShowStringsReviewResultsCommand(this));
    this.GetCommands().Add(new ToggleResultsCommand(this));
    this.GetCommands().Add(new ViewToggleCommand(this));
    this.GetCommands().Add(new ShowContextCommand(this));
    this.GetCommands().Add(new ToggleMenuItem(this));
    this.GetCommands().Add(new ExpandAllResultsCommand(this));
    this.GetCommands().Add(new CollapseAllCommand(this));
  }

  #endregion

  #region Accessors.

  internal SearchResultNavigator GetController()
  {
    return this._controller;
  }

  private void SetController(SearchResultNavigator value)
  {
    this._controller = value;
  }

  internal ResultsFilter GetFilter()
  {
    return this._filter;
  }

  internal void SetFilter(ResultsFilter value)
  {
    this._filter = value;
  }

  internal ObservableCollection<ResultHeader> GetResults()
  {
    return this._results;
  }

  private void SetResults(ObservableCollection<ResultHeader> value)
  {
    this._results = value;
  }

  internal long GetSelectedId()
  {
    return this._selectedId;
  }

  internal void SetSelectedId(long value)
  {
    this._selectedId = value;
  }

  #endregion

  #region Methods.

  /// <summary>
  ///   [Delayed-binding] Inits the 'Results' pane with the required componenets.
  /// </summary>
  internal void InitializeToolWindow()
  {
    // The pane may not exist yet; callers can call again later.
    if (this.GetToolWindowPane() == null)
    {
      return;
    }

    // Once toolWindow is set, repeated calls return without rebuilding anything.
    if (this.toolWindow == null)
    {
      // If the content is not a ToolWindow, toolWindow stays null and the next call tries again.
      this.toolWindow = ((Microsoft.VisualStudio.Shell.WindowPane) this.GetToolWindowPane()).Content as ToolWindow;

      if (this.toolWindow != null)
      {
        this.toolWindow.Initialize();

        this.SetController(new SearchResultNavigator(this));
        this.SetPrimaryData(new EditorColorMarkerManager(this));
        this.SetFilter(new ResultsFilter());

        this.SetResults(new ObservableCollection<ResultHeader>());

        // Binding the observable collection as ItemsSource makes later additions to GetResults
        // appear in the first result set without rebinding.
        this.toolWindow.GetResultSets()[0].ItemsSource = this.GetResults();
      }
    }
  }

  #endregion
}
