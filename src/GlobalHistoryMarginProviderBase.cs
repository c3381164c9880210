/*
 * Keeps the list of recently visited items behind the global history margin, and creates that
 * margin for a text view. The constructor subscribes to the IDE options-changed event and to the
 * code map state's Invalidated event. Each of these rebuilds the list from the stored history,
 * most recent first and cut to the configured maximum. CreateMargin returns a margin only when
 * history is not locked, the feature is enabled, the requested side matches the setting and the
 * host passes IsValidHost. It creates at most one margin per view, through MarginFactoryContext.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;

using Microsoft.VisualStudio.Text.Editor;

using SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory;

#endregion

/// <summary>
///   Creates the global history margin and keeps its list of recent items.
/// </summary>
internal partial class GlobalHistoryMarginProviderBase
{
  #region Fields.

  /// <summary>
  /// When true, CreateMargin returns null before it reads any setting.
  /// </summary>
  protected bool isHistoryLocked;

  /// <summary>
  /// The same collection instance is cleared and refilled by LoadHistory and never replaced, so
  /// references taken once stay current.
  /// </summary>
  protected ObservableCollection<RecentItem> historyItems = new ObservableCollection<RecentItem>();

  #endregion

  #region Construction.

  /// <summary>
  /// The handlers are never detached here, so the package keeps this provider alive. The history
  /// is read again whenever the stores have loaded (a solution or project opened) and when the IDE
  /// options change.
  /// </summary>
  public GlobalHistoryMarginProviderBase()
  {
    PackageServices.GetPackage().VsOptionsChanged += this.OnVsOptionsChanged;
    // When no state exists yet, the list starts empty and Invalidated is not subscribed; it fills
    // only when the options-changed event later triggers a load.
    CodeMapState state = PackageServices.GetPackage().GetCodeMapState();
    if (state != null)
    {
      state.Invalidated += this.OnVsOptionsChanged;
      this.LoadHistory();
    }
  }

  #endregion

  #region Event Handlers.

  /// <summary>
  /// Rebuilds the list from the history store.
  /// </summary>
  private void OnVsOptionsChanged(object sender, EventArgs e)
  {
    // Failures while loading are logged rather than thrown back into the code that raised the
    // event.
    try
    {
      this.LoadHistory();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  #endregion

  #region Methods.

  protected GlobalHistoryMargin CreateMargin(IWpfTextViewHost viewHost, IWpfTextViewMargin containerMargin,
    DockSide side)
  {
    MarginFactoryContext context = new MarginFactoryContext();
    context.owner = this;
    context.viewHost = viewHost;

    if (this.isHistoryLocked)
    {
      return null;
    }

    try
    {
      if (!SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_UseGlobalHistory)
      {
        return null;
      }

      // The side setting is stored as an int, so a provider asking for any other DockSide gets
      // null and only the configured side shows the margin.
      if (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_Side != (int) side)
      {
        return null;
      }

      if (!this.IsValidHost(context.viewHost))
      {
        return null;
      }

      GlobalHistoryMargin margin = null;

      try
      {
        // The view's property bag is keyed by this string, so the factory runs only on the first
        // call for a view and later calls return that same margin.
        margin = context.viewHost.TextView.Properties.GetOrCreateSingletonProperty<GlobalHistoryMargin>(
          "CS14GlobalHistoryMargin", context.CreateMarginInstance);
      }
      catch (Exception ex)
      {
        // On failure margin stays null, so the caller receives null.
        DebugLog.LogException("Could not add CodeMapMargin singleton", ex);
      }

      return margin;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return null;
    }
  }

  private void LoadHistory()
  {
    this.historyItems.Clear();

    // 1 for a dark theme, 0 otherwise; it picks the icon file name appended to each item's
    // ImageSource.
    int themeIndex = ThemeHelper.IsDarkTheme() ? 1 : 0;

    foreach (ProjectData projectData in PackageServices.GetPackage().GetCodeMapState().HistoryData.GetEntries())
    {
      // Each project is validated before its item stores are read.
      projectData.ValidateAtLoad();

      foreach (ProjectItemData projectItemData in projectData.ProjectItemStores)
      {
        foreach (GlobalHistoryDataItem dataItem in projectItemData.DataItems)
        {
          RecentItem item = new RecentItem(dataItem.ID, dataItem.ItemName, dataItem.ItemPath,
            dataItem.ProjectFullName, dataItem.ProjectItemFileName)
                            {
                              ImageSource = dataItem.ImageSource + IconNames.GetIconFileName(themeIndex),
                              TimeStamp = dataItem.TimeStamp,
                              IsPublic = dataItem.IsPublic,
                              IsPinned = dataItem.IsPinned
                            };

          this.historyItems.Add(item);
        }
      }
    }

    // Reordering comes before the count trim, so which items survive the cut to
    // CM_MaxGlobalHistoryItems depends on the order MoveToFront leaves.
    ResultListHelpers.MoveToFront(this.historyItems);
    ResultListHelpers.TrimToCount(this.historyItems,
      SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_MaxGlobalHistoryItems);
    ResultListHelpers.TrimDisplayPaths(this.historyItems);
  }

  #endregion

  #region Nested Types.

  private sealed partial class MarginFactoryContext
  {
    /// <summary>
    /// Carries the view host and owning provider into CreateMarginInstance, which
    /// GetOrCreateSingletonProperty calls only when the view has no margin yet.
    /// </summary>
    public IWpfTextViewHost viewHost;

    public GlobalHistoryMarginProviderBase owner;
  }

  #endregion
}
