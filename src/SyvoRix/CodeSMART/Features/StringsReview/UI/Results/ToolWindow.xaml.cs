/*
 * Shows strings review results in tree views and moves the code editor to the matches the user
 * picks. Initialize binds the window to the package's StringsReviewPane, which every handler then
 * uses for selection, markers and navigation, so it must run before events arrive. Mouse and key
 * handlers funnel into GotoMatch, which opens the document, resolves the match through
 * AdjustForView and selects text only if the buffer still holds it. Window activation reapplies
 * editor markers when the data layer's selected id differs from the one last recorded for that
 * text view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using App.CodeMap;
using SyvoRix.CodeSMART.Helpers.UI;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Text.Outlining;

namespace SyvoRix.CodeSMART.Features.StringsReview.UI.Results
{
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  public partial class ToolWindow : ToolWindowBase
  {
    /// <summary>
    /// Supplies results, the selected item, the controller and marker data; set once in Initialize
    /// and read by every handler through GetDataLayer.
    /// </summary>
    private StringsReviewPane dataLayer;

    // Keep track of the last ProjectItems we found the View for
    private Dictionary<IWpfTextView, long> hazzProjectItemLastLoaded;

    public ToolWindow() : base(1)
    {
      InitializeComponent();
    }

    private StringsReviewPane GetDataLayer()
    {
      return this.dataLayer;
    }

    private void SetDataLayer(StringsReviewPane value)
    {
      this.dataLayer = value;
    }

    /// <summary>
    /// Builds state in dependency order: the data layer, then the result-set array sized by
    /// GetMaxResultSetCount with resultTree in slot 0, then the per-view id map read by
    /// ShellWindowActivated, and only then base.Initialize.
    /// </summary>
    internal override void Initialize()
    {
      
      SetDataLayer(PackageServices.GetPackage().GetStringsReview());
      // Must Init after DataLayer has created
      SetResultSets(new ScrollableTreeView[GetMaxResultSetCount()]);
      GetResultSets()[0] = resultTree;
      
      hazzProjectItemLastLoaded = new Dictionary<IWpfTextView, long>();
      SetSelectedIndex(1);

      try
      {
        resultTree.Focus();
      }
      catch (Exception e)
      {
        DebugLog.LogException(e);
      }

      base.Initialize();
    }
    
    /// <summary>
    /// Nothing happens when newTab is already current. Otherwise markers are cleared before the
    /// index changes, every result set is hidden and only newTab's shown, and active document
    /// markers are updated once the new set is visible.
    /// </summary>
    public void SetActiveResultSet(int newTab)
    {
      if (GetCurrentIndex() != newTab)
      {
        GetDataLayer().GetPrimaryData().ClearAllMarkers();

        SetCurrentIndex(newTab);
        for (int i = 0; i < GetMaxResultSetCount(); ++i)
        {
          GetResultSets()[i].Visibility = Visibility.Collapsed;
        }
        GetResultSets()[newTab].Visibility = Visibility.Visible;

        GetDataLayer().GetPrimaryData().UpdateActiveDocumentMarkers(false);
      }
    }

    // TreeView double click event handler
    private void tvw_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      try
      {
        if (e.ChangedButton != MouseButton.Left)
        {
          return;
        }
        
        var tv = sender as ScrollableTreeView;
        if (tv == null)
        {
          DebugLog.LogExceptionMessage("tvw_PreviewMouseDoubleClick: Sender not treeview");
          return;
        }
        var treeNode = tv.SelectedItem as ResultItemBase;
        if (treeNode == null)
        {
          return;
        }

        // Marking the event handled before branching stops the tree's default double-click for
        // headers and matches alike, even when the click is then ignored.
        e.Handled = true;

        if (treeNode.IsCollapsible)
        {
          var colNode = (ResultHeader)treeNode;
          colNode.IsExpanded = !colNode.IsExpanded;
        }
        else
        {
          // A match row navigates only when the click landed on the MatchHighlighter itself, and
          // then always to match index 0 with editor focus.
          if (!(e.OriginalSource is App.CodeMap.MatchHighlighter))
          {
            return;
          }
          var matchResult = treeNode as SearchResultItem;
          if (matchResult != null)
          {
            GotoMatch(matchResult, 0, true);
          }
        }
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
    }

    // TreeView PreviewMouseDown event handler. Used to get click events for inline 
    // hyperlink Run item
    private void tvw_ItemPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        if (e.ChangedButton != MouseButton.Left)
        {
          return;
        }

        var originalSource = e.OriginalSource as Run;
        // Handling the preview event for the clickable match Run keeps the tree from also
        // processing the click.
        if(originalSource != null && originalSource.Name.Equals(HighlightedTextBlock.ClickableMatchName))
        {
          e.Handled = true;

          // Not using Tag as Binding, so
          // get match index from Tag property
          int index = -1;
          try
          {
            // Tag holds the match index; if it is missing or not an int the cast fails, index
            // stays -1 and navigation is skipped.
            index = (int)originalSource.Tag;
          }
          catch
          {
          }
          var matchData = originalSource.DataContext as ResultTreeItem;
          if (matchData != null && index > -1)
          {
            // With Shift held the item is only selected and the editor does not move. Otherwise
            // the Run turns italic, and is struck through when GotoMatch returns false, such as
            // when the text at the location no longer equals the match.
            if (!ModifierKeys2.IsShiftDown())
            {
              originalSource.FontStyle = FontStyles.Italic;
              originalSource.TextDecorations = GotoMatch(matchData.GetTag(), index, true) ? null : TextDecorations.Strikethrough;
            }
            GetDataLayer().SelectItem(matchData);
          }

          return;
        }

        var imageHeaderExpander = e.OriginalSource as Image;
        if(imageHeaderExpander != null && imageHeaderExpander.Name.Equals("imageExpandCollapse"))
        {
          // Clicked on image, expand/collapse collapsible item and don't select item
          e.Handled = true;
          // If the image's DataContext is not a ResultHeader the click is still swallowed but
          // nothing toggles.
          var cHeader = imageHeaderExpander.DataContext as ResultHeader;
          if(cHeader != null)
          {
            cHeader.IsExpanded = !cHeader.IsExpanded;
          }
          return;
        }
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
    }
    
    /// <summary>
    /// Down and Up step the controller to the next or previous match, Right and Left select the
    /// edge match that way, and Return navigates to the selected item with editor focus, doing
    /// nothing if none is selected. e.Handled is never set, so the key keeps routing.
    /// </summary>
    private void tvw_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        switch (e.Key)
        {
          case Key.Down:
            GetDataLayer().GetController().Execute(SearchDirection.Next);
            break;
          case Key.Up:
            GetDataLayer().GetController().Execute(SearchDirection.Previous);
            break;
          case Key.Right:
            GetDataLayer().GetController().SelectEdgeMatch(SearchDirection.Next, false);
            break;
          case Key.Left:
            GetDataLayer().GetController().SelectEdgeMatch(SearchDirection.Previous, false);
            break;
          case Key.Return:
            var fileMatchResult = GetDataLayer().GetSelectedItem();
            if(fileMatchResult != null)
            {
              NavigateToMatch(GetDataLayer().GetSelectedItem(), true, true);
            }
            break;
        }
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// On document activation, reapplies this result set's markers to that view only when the view
    /// is new to hazzProjectItemLastLoaded or the data layer's selected id has changed; a view
    /// recorded with id 5 is refreshed again only once the selected id is no longer 5.
    /// </summary>
    protected override void ShellWindowActivated(EnvDTE.Window GotFocus, EnvDTE.Window LostFocus)
    {
      base.ShellWindowActivated(GotFocus, LostFocus);

      // Return if the command window got focus
      if (!GotFocus.Kind.Equals("Document"))
      {
        return;
      }

      try
      {
        ProjectItem projectItem = null;
        IWpfTextView currentTextView = null;

        try
        {
          projectItem = GotFocus.ProjectItem;
          currentTextView = TextViewHelpers.GetWpfTextViewForItem(projectItem);
        }
        catch { }
        // Lookup failures are swallowed above and end here as nulls, so windows without a project
        // item or WPF text view are skipped.
        if (projectItem == null || currentTextView == null)
        {
          return;
        }

        #region Update the TreeView

        bool needRefresh = false;
        long projectItemTimeOpened = 0;
        if (hazzProjectItemLastLoaded.TryGetValue(currentTextView, out projectItemTimeOpened))
        {
          if(projectItemTimeOpened != GetDataLayer().GetSelectedId())
          {
            hazzProjectItemLastLoaded[currentTextView] = GetDataLayer().GetSelectedId();
            needRefresh = true;
          }
        }
        else
        {
          hazzProjectItemLastLoaded.Add(currentTextView, GetDataLayer().GetSelectedId());
          needRefresh = true;
        }

        // Refresh if needed
        if (needRefresh)
        {
          // Only the header for the activated project item is handled, then the loop stops.
          // Locations are tracked lazily when the first item lacks them, and old markers are
          // cleared before new ones are applied so they do not pile up. First throws on a header
          // with no items; the outer catch logs it.
          foreach (ResultHeader fileResults in GetResultSets()[GetCurrentIndex()].ItemsSource as ObservableCollection<ResultHeader>)
          {
            if (fileResults != null && fileResults.ProjectItem == projectItem)
            {
              var matchResult = fileResults.Items.First();
              if (matchResult != null && !matchResult.MatchLocationsGenerated)
              {
                global::MatchHighlighter.TrackMatchLocations(fileResults.Items, currentTextView);
              }
              GetDataLayer().GetPrimaryData().ClearMarkersForView(currentTextView);
              GetDataLayer().GetPrimaryData().ApplyMarkers(fileResults.Items, currentTextView);
              break;
            }
          }
        }

        #endregion
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
    }
    
    private void tvw_MatchRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        var resultItemHyperlink = sender as App.CodeMap.MatchHighlighter;
        if (resultItemHyperlink == null)
        {
          return;
        }

        // Update the selected TreeNode on right click
        var matchResult = resultItemHyperlink.DataContext as SearchResultItem;
        if(matchResult == null)
        {
          return;
        }
        // Each match Run's background is saved and swapped for the selected brush around the menu
        // call, then restored in the same order.
        var backgrounds = new List<Brush>(resultItemHyperlink.MatchRuns.Count);
        for (int i = 0; i < resultItemHyperlink.MatchRuns.Count; ++i)
        {
          backgrounds.Add(resultItemHyperlink.MatchRuns[i].Background);
          resultItemHyperlink.MatchRuns[i].Background = resultItemHyperlink.BkgBrushMatchSelected;
        }

        // The right-clicked item is held in the helper only while the menu call runs and reset to
        // null after; if that call throws, the reset and background restore are skipped and the
        // exception logged.
        GetDataLayer().GetHelper().SetSecondValue(matchResult);
            
        // Show Options context menu
        var point = PointToScreen(e.GetPosition(this));
        var id = new CommandID(ViewGuids.FirstGuid, 13109);
        PackageServices.GetCommandService().ShowContextMenu(id, (int) point.X, (int) point.Y);
        GetDataLayer().GetHelper().SetSecondValue(null);

        for (int i = 0; i < backgrounds.Count; ++i)
        {
          resultItemHyperlink.MatchRuns[i].Background = backgrounds[i];
        }
      }
      catch (Exception exception)
      {
        DebugLog.LogException(exception);
      }
    }

    /// <summary>
    /// Returns false without navigating when the item, its tag or its sibling list is null;
    /// otherwise the item's position in GetItems() is used as the index into the tag's Matches, so
    /// both must share one order.
    /// </summary>
    internal bool NavigateToMatch(ResultTreeItem matchItem, bool unused, bool focusCodeEditor)
    {
      if (matchItem == null || matchItem.GetTag() == null || matchItem.GetItems() == null)
      {
        return false;
      }
      return GotoMatch(matchItem.GetTag(), matchItem.GetItems().IndexOf(matchItem), focusCodeEditor);
    }

    /// <summary>
    /// Returns true only when the buffer text at the resolved point still equals the match text,
    /// which is then selected with the caret on it; a stale location puts the caret at the line
    /// start and returns false.
    /// </summary>
    private bool GotoMatch(SearchResultItem resultItem, int matchIndex, bool focusCodeEditor)
    {
      if (resultItem == null || resultItem.Header.ProjectItem == null)
      {
        DebugLog.LogMessage("PROBLEM: Null result or projectitem");
        return false;
      }
      
      // Get or Open the Document
      var resultItemProjectItem = resultItem.Header.ProjectItem;
      if(!ProjectItemOpener.OpenProjectItem(resultItemProjectItem, true))
      {
        DebugLog.LogMessage("Could not open the document location");
        return false;
      }

      var view = TextViewHelpers.GetWpfTextViewForItem(resultItemProjectItem);

      SnapshotPoint? matchPoint = null;
      try
      {
        // A throwing lookup counts as a missing tracking point: matchPoint stays null and the
        // retry below runs.
        matchPoint = AdjustForView(resultItem, matchIndex, view);
      }
      catch
      {
        
      }
      
      if (!matchPoint.HasValue)
      {
        // Failed. Consider need for new location markings.
        resultItem.MatchLocationsGenerated = false;
        // Resetting both flags makes tracking points regenerate for every match in the file and
        // markers reapply before resolving again; this second AdjustForView is unguarded, so its
        // exception propagates out of GotoMatch.
        global::MatchHighlighter.TrackMatchLocations(resultItem.Header.Items, view);
        resultItem.EditorColorMarkersAdded = false;
        GetDataLayer().GetPrimaryData().ApplyMarkers(resultItem.Header.Items, view);
        matchPoint = AdjustForView(resultItem, matchIndex, view);
      }
          
      if (matchPoint.HasValue && matchPoint != null)
      {
        var matchData = resultItem.Matches[matchIndex];
        matchData.SetMatchesSearch(true);

        // Verify that match is at the current location
        bool validSelection = false;
        string contentText = String.Empty;
        var text = matchData.Text;
        try
        {
          // GetText throws when position plus length passes the snapshot end, leaving contentText
          // empty so the check fails; a 10-character match at position 95 of a 100-character
          // snapshot fails here.
          contentText = matchPoint.Value.Snapshot.GetText(matchPoint.Value.Position, text.Length);
        }
        catch {}
        if (contentText != null && contentText.Equals(text))
        {
          validSelection = true;
          view.Selection.Mode = TextSelectionMode.Box;
          view.Selection.Select(new SnapshotSpan(matchPoint.Value, (text.Length)), false);
          view.Caret.MoveTo(matchPoint.Value);
        }
        else
        {
          // On a stale location the match is flagged visible, active document markers reset, and
          // the caret goes to the start of the line holding the old point instead of selecting
          // wrong text.
          matchData.SetIsVisible(true);
          GetDataLayer().GetPrimaryData().ResetActiveDocumentMarkers();
          view.Caret.MoveTo(matchPoint.Value.GetContainingLine().Start);
        }

        if(focusCodeEditor && !view.HasAggregateFocus)
        {
          view.VisualElement.Focus();
        }

        resultItem.IsSelected = true;

        return validSelection;
      }
      else
      {
        DebugLog.LogMessage("Could not get SnapshotPoint at match location");
      }
      
      return false;
    }

    /// <summary>
    /// Maps the tracking point onto the buffer's current snapshot, so edits since the search move
    /// the point with the text. The span is clipped to the snapshot end: a 10-character match at 98
    /// in a 100-character snapshot yields length 2. Collapsed outlining over the span is expanded
    /// before scrolling; a null tracking point returns null, which triggers GotoMatch's retry.
    /// </summary>
    private SnapshotPoint? AdjustForView(SearchResultItem resultItem, int matchIndex, IWpfTextView textView)
    {
      var matchData = resultItem.Matches[matchIndex];
      var trackingPoint = matchData.GetTrackingPoint();
      if (trackingPoint != null)
      {
        var matchSnapPoint = trackingPoint.GetPoint(trackingPoint.TextBuffer.CurrentSnapshot);
        var span = new SnapshotSpan(matchSnapPoint, Math.Min(matchData.Text.Length, matchSnapPoint.Snapshot.Length - matchSnapPoint.Position));

        // If in collapsed text, then Expand any outlining needed so text is visible
        var outliningManager = PackageServices.GetOutliningManagerService().GetOutliningManager(textView);
        if (outliningManager != null)
        {
          var collapsedRegions = outliningManager.GetCollapsedRegions(span);
          foreach (var region in collapsedRegions)
          {
            outliningManager.Expand(region);
          }
        }

        // Finally, scroll to make visible (Required for Code to take keystrokes)
        textView.ViewScroller.EnsureSpanVisible(span, EnsureSpanVisibleOptions.AlwaysCenter);
        return matchSnapPoint;
      }
      return null;
    }

    /// <summary>
    /// Hides the current result tree behind the message and pumps the dispatcher so it paints
    /// before returning; only ShowStatus with empty text brings the tree back.
    /// </summary>
    internal void ShowMessage(string text)
    {
      GetResultSets()[GetCurrentIndex()].Visibility = Visibility.Collapsed;
      this.statusLabel.Content = text;
      this.statusLabel.Visibility = Visibility.Visible;
      ExecBlockingDispatcherFrame();
    }

    /// <summary>
    /// Null or empty text hides the label and shows the current result tree again; any other text
    /// hides the tree behind the label.
    /// </summary>
    internal void ShowStatus(string text)
    {
      if (String.IsNullOrEmpty(text))
      {
        statusLabel.Content = String.Empty;
        statusLabel.Visibility = Visibility.Collapsed;
        GetResultSets()[GetCurrentIndex()].Visibility = Visibility.Visible;
      }
      else
      {
        statusLabel.Content = text;
        statusLabel.Visibility = Visibility.Visible;
        GetResultSets()[GetCurrentIndex()].Visibility = Visibility.Collapsed;
      }
      ExecBlockingDispatcherFrame();
    }
    
    /// <summary>
    /// Pushes a nested frame on the current thread's dispatcher and exits it from a Render-priority
    /// callback, so queued work of Render priority or higher runs before this returns.
    /// </summary>
    private void ExecBlockingDispatcherFrame()
    {
      var frame = new DispatcherFrame();
      Dispatcher.CurrentDispatcher.BeginInvoke(
          DispatcherPriority.Render,
          new DispatcherOperationCallback(obj =>
          {
            frame.Continue = false;
            return null;
          }), null);
      Dispatcher.PushFrame(frame);
    }

    internal void StartCounting()
    {
      var t = new System.Threading.Thread(CalculateResultCountInStatusBar);
      t.Start();
    }

    /// <summary>
    /// Sums Matches.Count over every source file of every result and writes the total to the status
    /// bar; files with 3, 4 and 5 matches show 12. ThreadAbortException is ignored, other failures
    /// logged.
    /// </summary>
    private void CalculateResultCountInStatusBar()
    {
      try
      {
        int count = 0;
        foreach (var result in GetDataLayer().GetResults())
        {
          foreach (var srcFile in result.Items)
          {
            count += srcFile.Matches.Count;
          }
        }
        PackageServices.GetStatusBar().SetText(String.Format(String.Format("Strings Review result count: {0}", count)));
      }
      catch (System.Threading.ThreadAbortException) { }
      catch (Exception ex)
      {
        DebugLog.LogException(ex);
      }
    }
  }
}
