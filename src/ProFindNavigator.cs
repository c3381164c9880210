using System;
using System.Collections.ObjectModel;
using System.Linq;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;
using SyvoRix.CodeSMART.Helpers;

/// <summary>
/// Moves the selection through the find results of the current tab, the find twin of
/// SearchResultNavigator: Execute goes to the first match of the next or previous row,
/// SelectEdgeMatch to the next or previous match, wrapping at the ends. Matches, rows and files
/// hidden by the results filter are passed over.
/// </summary>
internal sealed class ProFindNavigator : NavigationBase<SuperFindPackage, TreeNodeItem, SearchResultItem2, ToolWindow, Pane, SearchOptions, EditorMarkerCoordinator, FindMarkerController>
{
  public ProFindNavigator(SuperFindPackage owner) : base(owner)
  {
  }

  /// <summary>
  /// Finds the next or previous match from the selected one and selects it; with setForFocus the
  /// match is also opened in the editor. Errors are logged.
  /// </summary>
  internal void SelectEdgeMatch(SearchDirection dir, bool setForFocus)
  {
    SelectEdgeMatch(dir, setForFocus, null);
  }

  /// <summary>
  /// As SelectEdgeMatch, passing over the matches whose category (the whole word they lie in)
  /// differs from the given one; a null category passes over none.
  /// </summary>
  internal void SelectEdgeMatch(SearchDirection dir, bool setForFocus, string category)
  {
    try
    {
      OnExecuted(GetTarget(GetController().GetSelectedItem(), dir, category), setForFocus);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  protected override void OnExecuted(TreeNodeItem match, bool setForFocus)
  {
    if (match == null)
      return;
    // The file is expanded and the row selected so the chosen match is visible in the tree.
    GetController().SelectItem(match);
    if (!match.GetTag().Header.IsExpanded)
      match.GetTag().Header.IsExpanded = true;
    match.GetTag().IsSelected = true;
    match.GetTag().CallHighlightNow = HiResDateTime.UtcNow.Ticks;
    if (setForFocus)
      GetController().GetToolWindow().SelectMatch(match, true, false);
  }

  private ObservableCollection<ReplaceModeItem> GetFiles()
  {
    return GetController().ResultCollections()[GetController().GetToolWindow().GetCurrentIndex()];
  }

  private static bool IsShown(ResultItemBase item)
  {
    return !item.IsFilteredOut && !item.IsFilteredOutIndividually;
  }

  /// <summary>
  /// Whether the match is shown and, with a category given, lies in a word of that category.
  /// </summary>
  private static bool IsShown(TreeNodeItem match, string category)
  {
    return !match.IsFilteredOut && !match.IsFilteredOutIndividually
      && (category == null || category.Equals(match.Category()));
  }

  /// <summary>
  /// The next shown match after fromMatch (or the first one when nothing is selected), in its
  /// own row, then in the following rows and files; at the end the search wraps around.
  /// </summary>
  private TreeNodeItem GetTarget(TreeNodeItem fromMatch, SearchDirection dir, string category)
  {
    ObservableCollection<ReplaceModeItem> files = GetFiles();
    if (files.Count == 0)
      return null;
    bool down = dir == SearchDirection.Down;
    SearchResultItem2 row = fromMatch == null ? null : fromMatch.GetTag();
    ReplaceModeItem file = row == null ? (down ? files[0] : files[files.Count - 1]) : row.Header;
    TreeNodeItem result = FindInRows(file, row, dir, r => GetTarget(fromMatch, r, dir, category));
    return result != null || fromMatch == null ? result : WrapAround(dir, category);
  }

  /// <summary>
  /// The first match pick gives in the shown rows from row (or, when null, the first row of file;
  /// going up, the last) on, crossing into the adjacent shown files; null at the ends.
  /// </summary>
  private TreeNodeItem FindInRows(ReplaceModeItem file, SearchResultItem2 row, SearchDirection dir, Func<SearchResultItem2, TreeNodeItem> pick)
  {
    ObservableCollection<ReplaceModeItem> files = GetFiles();
    bool down = dir == SearchDirection.Down;
    for (; file != null; file = GetAdjacentItem<ReplaceModeItem>(file, dir, files))
    {
      if (!IsShown(file))
      {
        row = null;
        continue;
      }
      if (row == null)
        row = down ? file.Items.FirstOrDefault() : file.Items.LastOrDefault();
      while (row != null)
      {
        TreeNodeItem result = pick(row);
        if (result != null)
          return result;
        row = GetAdjacentItem<SearchResultItem2>(row, dir, file.Items);
      }
    }
    return null;
  }

  /// <summary>
  /// The next shown match inside one row: after fromMatch when it is in this row, else the first
  /// (or, going up, the last) one.
  /// </summary>
  private TreeNodeItem GetTarget(TreeNodeItem fromMatch, SearchResultItem2 row, SearchDirection dir, string category)
  {
    if (!IsShown(row))
      return null;
    bool down = dir == SearchDirection.Down;
    int index = fromMatch != null && fromMatch.GetTag() == row
      ? row.Matches.IndexOf(fromMatch) + (down ? 1 : -1)
      : (down ? 0 : row.Matches.Count - 1);
    for (; index >= 0 && index < row.Matches.Count; index += down ? 1 : -1)
    {
      if (IsShown(row.Matches[index], category))
        return row.Matches[index];
    }
    return null;
  }

  /// <summary>
  /// The first shown match from the top (down) or the last from the bottom (up); the tree scrolls
  /// to that end.
  /// </summary>
  private TreeNodeItem WrapAround(SearchDirection dir, string category)
  {
    TreeNodeItem result = GetTarget(null, dir, category);
    if (result != null)
    {
      if (dir == SearchDirection.Up)
        GetController().GetToolWindow().ScrollToBottom();
      else
        GetController().GetToolWindow().ScrollToTop();
    }
    return result;
  }

  /// <summary>
  /// The first shown match of the next shown row (or, going up, the previous one), crossing into
  /// the adjacent files; null at the ends.
  /// </summary>
  protected override TreeNodeItem ResolveTarget(TreeNodeItem fromMatch, SearchDirection dir)
  {
    ObservableCollection<ReplaceModeItem> files = GetFiles();
    if (files.Count == 0)
      return null;
    bool down = dir == SearchDirection.Down;
    SearchResultItem2 row = null;
    ReplaceModeItem file;
    if (fromMatch == null)
    {
      file = down ? files[0] : files[files.Count - 1];
    }
    else
    {
      file = fromMatch.GetTag().Header;
      row = GetAdjacentItem<SearchResultItem2>(fromMatch.GetTag(), dir, file.Items);
      if (row == null)
        file = GetAdjacentItem<ReplaceModeItem>(file, dir, files);
    }
    return FindInRows(file, row, dir, r => GetTarget(null, r, SearchDirection.Down, null));
  }
}
