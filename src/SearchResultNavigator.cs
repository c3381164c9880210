/*
 * Moves the selection through search results in either direction. Results form a tree: each result
 * set holds ResultHeader rows, each header holds SearchResultItem entries, and each entry holds
 * its ResultTreeItem matches. SelectEdgeMatch steps from the selected match to the next or
 * previous one, wrapping to the first or last match of the current set through GetFileHeader.
 * OnExecuted then selects, expands, highlights and optionally navigates to the match.
 * ResolveTarget instead steps item by item and returns the first match of the next item that has
 * one.
 */
using System;
using System.Linq;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.StringsReview.UI.Results;
using SyvoRix.CodeSMART.Helpers;

internal sealed class SearchResultNavigator : NavigationBase<StringsReviewPane, ResultTreeItem, SearchResultItem, ToolWindow, Pane, DefaultOptionsPage, EditorColorMarkerManager, StringsReviewMarkerController>
{
  #region Initialization

  public SearchResultNavigator(StringsReviewPane owner) : base(owner)
  {
  }

  #endregion

  #region Navigation

  internal void SelectEdgeMatch(SearchDirection dir, bool setForFocus)
  {
    try
    {
      // With nothing selected, GetTarget starts from the first or last header of the current
      // result set.
      var toMatch = GetTarget(GetController().GetSelectedItem(), dir);
      OnExecuted(toMatch, setForFocus);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  protected override void OnExecuted(ResultTreeItem match, bool setForFocus)
  {
    if (match != null)
    {
      GetController().SelectItem(match);
      if (!match.GetTag().Header.IsExpanded)
        match.GetTag().Header.IsExpanded = true;
      match.GetTag().IsSelected = true;
      match.GetTag().CallHighlightNow = HiResDateTime.UtcNow.Ticks;
      if (setForFocus)
        GetController().GetToolWindow().NavigateToMatch(match, true, false);
    }
  }

  /// <param name="fromMatch">The Hit which is the base for finding the next hit. Use null when navigating the first time.</param>
  /// <param name="dir">The direction.</param>
  private ResultTreeItem GetTarget(ResultTreeItem fromMatch, SearchDirection dir)
  {
    ResultTreeItem result;
    var current = fromMatch == null ? null : fromMatch.GetTag();
    var docPanel = GetController().GetToolWindow().GetCurrentResultSet();
    for (var currentRule = current == null
                           ? docPanel.Items[dir == SearchDirection.Down ? 0 : docPanel.Items.Count - 1] as ResultHeader
                           : current.Header;
      currentRule != null;
      currentRule = GetAdjacentItem<ResultHeader>(currentRule, dir, GetController().GetResults()))
    {
      // current is null on the first pass when nothing is selected and on every later header, so
      // each new header starts at its first item going down or its last item going up.
      if (current == null)
        current = dir == SearchDirection.Down
                    ? currentRule.Items.FirstOrDefault()
                    : currentRule.Items.LastOrDefault();

      while (current != null)
      {
        result = GetTarget(fromMatch, current, dir);
        if (result != null)
          return result;
        current = GetAdjacentItem<SearchResultItem>(current, dir, current.Header.Items);
      }
    }
    // No further match in this direction, so the search wraps to the edge of the current result
    // set.
    return GetFileHeader(dir);
  }

  /// <param name="fromMatch">The match which is the base for finding the next hit. Use null when navigating the first time.</param>
  /// <param name="searchRuleCut">The rule view model which which contains the Hit to use when navigating.</param>
  /// <param name="dir">The direction.</param>
  private ResultTreeItem GetTarget(ResultTreeItem fromMatch, SearchResultItem searchRuleCut, SearchDirection dir)
  {
    var sameRule = fromMatch != null && searchRuleCut == fromMatch.GetTag();
    var indexInCut = searchRuleCut == null ? 0 : searchRuleCut.Matches.IndexOf(fromMatch);
    var resultsInMatchCut = searchRuleCut.Matches;
    // Worked case: with 3 matches and fromMatch at index 2, Down gives 3, which fails the bound
    // check, so null sends the caller on to the next item; a different item starts at 0 going down
    // or at Count-1 going up.
    var resultIndex = dir == SearchDirection.Down
                        ? sameRule ? indexInCut + 1 : 0
                        : sameRule ? indexInCut - 1 : resultsInMatchCut.Count - 1;
    if (dir == SearchDirection.Down ? resultIndex < resultsInMatchCut.Count : resultIndex >= 0)
      return resultsInMatchCut[resultIndex];
    return null;
  }

  private ResultTreeItem GetFileHeader(SearchDirection dir)
  {
    var path = GetController().GetToolWindow().GetCurrentIndex();
    var siblings = GetController().GetToolWindow().GetResultSets()[path].Items;
    if (siblings.Count == 0)
      return null;
    var lastCut = siblings[dir == SearchDirection.Down ? 0 : siblings.Count - 1] as ResultHeader;
    if (lastCut.Items.Count == 0)
      return null;
    var search = lastCut.Items[dir == SearchDirection.Down ? 0 : lastCut.Items.Count - 1];
    var result = GetTarget(null, search, dir);
    if (result != null)
    {
      // The list scrolls to the end the wrap landed on, and only when a match was found.
      if (dir == SearchDirection.Up)
      {
        GetController().GetToolWindow().ScrollToBottom();
        return result;
      }
      GetController().GetToolWindow().ScrollToTop();
    }
    return result;
  }

  protected override ResultTreeItem ResolveTarget(ResultTreeItem fromMatch, SearchDirection dir)
  {
    // Starts at the item after or before the one owning fromMatch, never at another match of the
    // same item.
    var searchMatch = fromMatch == null ? null : GetAdjacentItem<SearchResultItem>(fromMatch.GetTag(), dir, fromMatch.GetTag().Header.Items);
    var docPanel = GetController().GetToolWindow().GetCurrentResultSet();
    // When that item lies past the edge of its header, the walk resumes at the adjacent header;
    // running off the last header returns null without wrapping.
    for (var currentRule = fromMatch == null
                           ? docPanel.Items[dir == SearchDirection.Down ? 0 : docPanel.Items.Count - 1] as ResultHeader
                           : (searchMatch == null ? GetAdjacentItem<ResultHeader>(fromMatch.GetTag().Header, dir, GetController().GetResults()) : searchMatch.Header);
      currentRule != null;
      currentRule = GetAdjacentItem<ResultHeader>(currentRule, dir, GetController().GetResults()))
    {
      if (searchMatch == null)
        searchMatch = dir == SearchDirection.Down ? currentRule.Items.FirstOrDefault() : currentRule.Items.Last();

      while (searchMatch != null)
      {
        var resultMatches = searchMatch.Matches;
        // The index is always 0, so each direction returns the first match of the first item that
        // has any.
        var resultIndex = 0;
        if (resultIndex < resultMatches.Count)
          return resultMatches[resultIndex];
        searchMatch = GetAdjacentItem<SearchResultItem>(searchMatch, dir, searchMatch.Header.Items);
      }
    }
    return null;
  }

  #endregion
}
