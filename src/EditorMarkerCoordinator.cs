using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.CodeMap;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Adds, removes and refreshes the search match markers in editors
/// </summary>
internal sealed class EditorMarkerCoordinator
{
  #region Fields

  private SuperFindPackage superFind;

  #endregion Fields

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the EditorMarkerCoordinator class.
  /// </summary>
  /// <param name="superFind">The owning find package.</param>
  public EditorMarkerCoordinator(SuperFindPackage superFind)
  {
    SetSuperFind(superFind);
  }

  #endregion Constructors

  #region Functions
  /// <summary>
  /// Gets the owning find package.
  /// </summary>
  /// <returns>Returns the find package</returns>
  private SuperFindPackage GetSuperFind()
  {
    return this.superFind;
  }

  /// <summary>
  /// Sets the owning find package.
  /// </summary>
  /// <param name="superFind">The find package.</param>
  private void SetSuperFind(SuperFindPackage superFind)
  {
    this.superFind = superFind;
  }


  /// <summary>
  /// Highlights the matches of the active document.
  /// </summary>
  /// <param name="expand">
  /// if set to <c>true</c> the match positions are tracked before highlighting
  /// </param>
  internal void HighlightActiveDocument(Boolean expand)
  {
    // Returns early when the current result slot cannot filter, so no markers are drawn for that
    // slot.
    if (!this.GetSuperFind().ResultSlots()[this.GetSuperFind().GetToolWindow().GetCurrentIndex()].ShowPreview2())
    {
      return;
    }
    ProjectItem projItem = null;
    // Reading the active document's project item can throw, for example when no document is
    // active; such failures are swallowed and treated as "no item".
    try
    {
      projItem = PackageServices.GetDte().ActiveDocument.ProjectItem;
    }
    catch
    {
    }
    //it really occures when active doc is not in the project...
    if (projItem != null)
    {

      ObservableCollection<SearchResultItem2> fontGridItemList = null;
      // Only the first result group for this item that is not filtered out is used; later groups
      // for the same item are ignored.
      foreach (ReplaceModeItem tgp in this.GetSuperFind().GetToolWindow().GetCurrentResultSet().Items)
      {
        if (tgp.ProjectItem == projItem && !tgp.IsFilteredOut)
        {
          fontGridItemList = tgp.Items;
          break;
        }
      }

      if ((fontGridItemList != null) && fontGridItemList.Count > 0)
      {
        IWpfTextView view = TextViewHelpers.GetWpfTextViewForItem(projItem);

        // Match positions are tracked only when asked for; a refresh passes false and reuses the
        // tracking points it already has.
        if (expand)
        {
          SearchMatchTracker.TrackMatchPositions(fontGridItemList, view);
        }
        this.HighlightMatches(fontGridItemList, view);
      }
    }
  }
  /// <summary>
  /// Highlights the matches of the given view.
  /// </summary>
  /// <param name="textView">The text view.</param>
  internal void HighlightView(IWpfTextView textView)
  {
    // Only the first group whose item maps to this view is drawn.
    foreach (ReplaceModeItem tgp in this.GetSuperFind().GetToolWindow().GetCurrentResultSet().Items)
    {
      if (TextViewHelpers.GetWpfTextViewForItem(tgp.ProjectItem) == textView)
      {
        this.HighlightMatches(tgp.Items, textView);
        return;
      }
    }
  }

  /// <summary>
  /// Highlights the given matches in the text view.
  /// </summary>
  /// <param name="fontGridItemList">The font grid item list.</param>
  /// <param name="textView">The text view.</param>
  internal void HighlightMatches(ObservableCollection<SearchResultItem2> fontGridItemList, IWpfTextView textView)
  {
    // A null or empty list, or no view, adds nothing and leaves existing markers as they are.
    if (fontGridItemList == null || fontGridItemList.Count == 0 || textView == null)
    {
      return;
    }
    
    List<Tuple<SnapshotSpan, int>> filteredData = new List<Tuple<SnapshotSpan, int>>();
    int i;
    TreeNodeItem mr;
    ITrackingPoint tp;

    foreach (SearchResultItem2 fonGr in fontGridItemList)
    {
      if (!(fonGr.IsFilteredOut || fonGr.IsFilteredOutIndividually))
      {

        // The group is flagged as marked even if none of its matches pass the checks below.
        fonGr.EditorColorMarkersAdded = true;

        for (i = 0; i < fonGr.Matches.Count; i++)
        {
          mr = fonGr.Matches[i];
          tp = mr.GetTrackingPoint();
          // A match is skipped if it has no tracking point, belongs to another buffer, is filtered
          // out, or is already visible.
          if (tp != null && tp.TextBuffer == textView.TextBuffer && !mr.IsFilteredOut && !mr.IsFilteredOutIndividually && !mr.GetIsVisible())
          {

            // In replace mode the expected text is the label, otherwise the match text; the span
            // length comes from it.
            string st = fonGr.IsReplaceMode ? mr.Label() : mr.Text;

            SnapshotPoint sp = tp.GetPoint(tp.TextBuffer.CurrentSnapshot);
            if (sp.Position + st.Length > sp.Snapshot.Length)
            {
              continue;
            }
            SnapshotSpan ss = new SnapshotSpan(sp, st.Length);

            string check = ss.GetText();
            // Only spans whose current text still equals the expected text are marked, so edited
            // matches are dropped. If "abc" became "abd", no marker is added.
            if (check.Equals(st))
            {
              filteredData.Add(new Tuple<SnapshotSpan, int>(ss, mr.Depth()));

            }
          }
        }
      }
    }

    PackageServices.GetPackage().GetSuperFind().GetSecondaryData().AddMarkers(filteredData, textView);
  }

  /// <summary>
  /// Removes the editor markers of all views.
  /// </summary>
  internal void ClearAllMarkers()
  {
    // Resets the marked flags on all groups and items before the shared marker store is cleared.
    foreach (ReplaceModeItem tgp in this.GetSuperFind().GetToolWindow().GetCurrentResultSet().Items)
    {

      tgp.EditorColorMarkersAdded = false;

      foreach (SearchResultItem2 fonGr in tgp.Items)
      {
        fonGr.EditorColorMarkersAdded = false;
      }
    }

    PackageServices.GetPackage().GetSuperFind().GetSecondaryData().ClearMarkers();
  }

  /// <summary>
  /// Removes the editor markers.
  /// </summary>
  /// <param name="textView">The text view.</param>
  internal void ClearView(IWpfTextView textView)
  {
    if (textView == null)
    {
      return;
    }
    // Flags are reset only for the first group mapped to this view, but markers for the view are
    // always cleared.
    foreach (ReplaceModeItem tgp in this.GetSuperFind().GetToolWindow().GetCurrentResultSet().Items)
    {
      if (TextViewHelpers.GetWpfTextViewForItem(tgp.ProjectItem) == textView)
      {
        tgp.EditorColorMarkersAdded = false;
        foreach (SearchResultItem2 fonGr in tgp.Items)
        {
          fonGr.EditorColorMarkersAdded = false;
        }

        break;
      }
    }

    PackageServices.GetPackage().GetSuperFind().GetSecondaryData().ClearViewMarkers(textView);
  }

  /// <summary>
  /// Removes the editor markers (activeView).
  /// </summary>
  internal void ClearActiveDocument()
  {
    ProjectItem projItem = null;
    try
    {
      projItem = PackageServices.GetDte().ActiveDocument.ProjectItem;
    }
    catch
    {
    }

    //it really occures when active doc is not in the project...
    if (projItem != null)
    {
      IWpfTextView view = TextViewHelpers.GetWpfTextViewForItem(projItem);
      this.ClearView(view);
    }
  }

  /// <summary>
  /// Refreshes the editor markers.
  /// </summary>
  /// <param name="textView">The text view.</param>
  internal void RefreshView(IWpfTextView textView)
  {
    // Clearing first keeps old markers from staying alongside the new ones.
    ClearView(textView);
    HighlightView(textView);
  }

  /// <summary>
  /// Refreshes the editor markers (activeView).
  /// </summary>
  internal void RefreshActiveDocument()
  {
    ClearActiveDocument();
    HighlightActiveDocument(false);
  }
  #endregion Functions
}
