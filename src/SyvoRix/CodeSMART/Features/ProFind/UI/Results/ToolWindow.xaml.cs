/*
 * Keeps a fixed number of result tabs as tree views stacked in one panel, shows only the current
 * one, and turns clicks, double-clicks, keys and right-clicks on result nodes into navigation
 * inside code editors. Navigation opens the result's project item, maps its tracking point into
 * the current text, expands any collapsed outlining over it, centers it and selects it; if no
 * point can be found, match positions and highlights are rebuilt and the lookup is tried once
 * more. A per-tab map from editor view to result offset lets window activation repaint a document
 * only when that tab's results have changed since the view was last painted. Initialize creates
 * the per-tab arrays that every other member indexes by GetCurrentIndex, and result collections,
 * offsets and the selected item all come from the shared package-level search object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;
using SyvoRix.CodeSMART.Helpers.UI;
using SyvoRix.CodeSMART.Package;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;

namespace SyvoRix.CodeSMART.Features.ProFind.UI.Results
{
    #region ToolWindow Class

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public partial class ToolWindow : ToolWindowBase, stdole.IDispatch
    {
        #region Instance fields

        /// <summary>
        /// Package-level search object, set in Initialize; it supplies the result collections,
        /// result offsets, the selected item, editor highlighting and the search session.
        /// </summary>
        private SuperFindPackage superFind;
        /// <summary>
        /// One dictionary per tab, mapping each editor view to the tab's result offset at the time
        /// that view's highlights were last applied; ShellWindowActivated compares it with
        /// ResultOffsets to decide whether to repaint.
        /// </summary>
        private Dictionary<IWpfTextView, long>[] viewResultOffsets;
        /// <summary>
        /// Resolved on first use by GetOutliningService and reused afterwards.
        /// </summary>
        private IOutliningManagerService _outliningManagerService;

        #endregion Instance fields

        #region Ctors

        /// <summary>
        /// The tab count comes from the user setting PF_MaxTabCount (default 5) and is read only
        /// here, so a changed setting affects only windows constructed later.
        /// </summary>
        public ToolWindow()
            : base(Settings.Default.PF_MaxTabCount)
        {
            // Builds the XAML tree, which supplies tabPanel and statusLabel used by Initialize and
            // the status methods.
            InitializeComponent();
        }

        #endregion Ctors

        #region Properties
        private SuperFindPackage GetSuperFind()
        {
            return superFind;
        }

        private void SetSuperFind(SuperFindPackage e)
        {
            superFind = e;
        }
        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Must run before any tab switching or navigation, because it creates the tree views and
        /// offset dictionaries that the rest of the class indexes.
        /// </summary>
        internal override void Initialize()
        {
            SetSuperFind(PackageServices.GetPackage().GetSuperFind());
            // Both arrays are sized by GetMaxResultSetCount, so every valid tab index has a tree
            // and a dictionary.
            SetResultSets(new ScrollableTreeView[GetMaxResultSetCount()]);
            viewResultOffsets = new Dictionary<IWpfTextView, long>[GetMaxResultSetCount()];
            for (int i = 0; i < GetMaxResultSetCount(); i++)
            {
                GetResultSets()[i] = new ScrollableTreeView();
                // Only tab 0 starts visible; the rest are collapsed until SetActiveTab shows them.
                if (i != 0)
                    GetResultSets()[i].Visibility = Visibility.Collapsed;
                // Children are added in index order, so a tree's position in tabPanel matches its
                // tab index.
                tabPanel.Children.Add(GetResultSets()[i]);
                viewResultOffsets[i] = new Dictionary<IWpfTextView, long>();
            }
            SetSelectedIndex(1);
            // A focus failure is only logged, so base.Initialize below still runs.
            try
            {
                GetResultSets()[0].Focus();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            // Called last, after the arrays it may rely on exist.
            base.Initialize();
        }

        /// <summary>
        /// The first call looks the service up through the component model; later calls return the
        /// cached instance.
        /// </summary>
        internal IOutliningManagerService GetOutliningService()
        {
            if (_outliningManagerService == null)
                _outliningManagerService = PackageServices.GetComponentModel().GetService<IOutliningManagerService>();
            return _outliningManagerService;
        }

        /// <summary>
        /// The word the selected match lies in; Ctrl+Right/Left keep to the matches of that word.
        /// </summary>
        private string GetSelectedCategory()
        {
            // With nothing selected this returns null, which is passed on as the category to
            // SelectEdgeMatch.
            TreeNodeItem selected = GetSuperFind().GetSelectedItem();
            return selected == null ? null : selected.Category();
        }
        #endregion Private Methods

        #region EventHandlers

        /// <summary>
        /// Does nothing when newTab is already current. Otherwise it unhooks the old tab, clears
        /// every editor marker, switches index and visibility, then either shows the status label
        /// for an empty tab or hooks events for a filled one. For example, going from tab 0 with
        /// three results to an empty tab 2 disconnects events, clears markers and shows the status
        /// label.
        /// </summary>
        public void SetActiveTab(int newTab)
        {
            if (GetCurrentIndex() != newTab)
            {
                // Events are only connected for tabs with results (see the else branch below), so
                // disconnecting is guarded by the same test on the old tab.
                if (GetSuperFind().ResultCollections()[GetCurrentIndex()].Count > 0)
                    DisconnectWindowEvents();

                // Markers are cleared before the index changes, so the old tab's highlights do not
                // stay in the editors.
                GetSuperFind().GetPrimaryData().ClearAllMarkers();

                SetCurrentIndex(newTab);

                for (int t = 0; t < GetMaxResultSetCount(); t++)
                    GetResultSets()[t].Visibility = Visibility.Collapsed;

                GetResultSets()[newTab].Visibility = Visibility.Visible;

                if (GetSuperFind().ResultCollections()[GetCurrentIndex()].Count == 0)
                {
                    SetStatusVisible(true);
                }
                else
                {
                    SetStatusVisible(false);
                    ConnectWindowEvents();
                }

                // Runs after the index switch, so the active document is highlighted from the new
                // tab's results.
                GetSuperFind().GetPrimaryData().HighlightActiveDocument(false);
            }
        }

        #region TreeView Control Event Handlers

        /// <summary>
        /// Handles double-clicking a node in the result tree.
        /// Opens the corresponding file if a result is double-clicked.
        /// Does node expansion and collapsing for double-clicking a project node or
        /// result-type node.
        /// </summary>
        private void tvw_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Detect left-button.
                if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                {
                    ScrollableTreeView lvw = sender as ScrollableTreeView;
                    if (lvw == null)
                    {
                        DebugLog.LogExceptionMessage("tvw_PreviewMouseDoubleClick: Sender not treeview");
                        return;
                    }
                    var selectedObject = lvw.SelectedItem;
                    var node = selectedObject as ResultItemBase;
                    if (node != null)
                    {
                        e.Handled = true;
                        // Collapsible nodes are header nodes and are cast straight to
                        // ReplaceModeItem to toggle expansion.
                        if (node.IsCollapsible)
                        {
                            var replaceItem = (ReplaceModeItem)selectedObject;
                            replaceItem.IsExpanded = !replaceItem.IsExpanded;
                        }
                        else
                        {
                            var r = e.OriginalSource as MatchHighlightControl;
                            // A double-click on the match control tagged "R0" is ignored, matching
                            // the same test in the right-click handler.
                            if (r != null && (r.Tag as string).Equals("R0"))
                                return;
                            var fr = selectedObject as SearchResultItem2;
                            if (fr != null)
                            {
                                string controlName = (e.OriginalSource as DependencyObject).GetValue(FrameworkElement.NameProperty) as string;
                                // Navigates to match 0 of the result; scrollToFile is true unless
                                // the click hit txtLineTextMatch, so clicking the match text
                                // selects the match itself while clicking elsewhere selects the
                                // whole line.
                                GoToFileResult(fr, 0, true, !controlName.Equals("txtLineTextMatch"));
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

        /// <summary>
        /// Handles left clicks on clickable match runs and on the expand/collapse image; other
        /// buttons and elements fall through without setting Handled.
        /// </summary>
        private void tvr_RunMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton != MouseButton.Left)
                {
                    return;
                }
                var element = e.OriginalSource as Run;
                if (element != null)
                    if (element.Name.Equals(HighlightedTextBlock.ClickableMatchName))
                    {
                        e.Handled = true;
                        var matchIndx = -1;
                        // A Tag that is not an int leaves matchIndx at -1, which skips navigation
                        // below.
                        try { matchIndx = (int)element.Tag; }
                        catch { };
                        var mtch = element.DataContext as TreeNodeItem;
                        if (mtch != null && matchIndx > -1)
                        {
                            // With Shift held, no navigation happens; only the tree selection is
                            // updated.
                            if (!ModifierKeys2.IsShiftDown())
                            {
                                element.FontStyle = FontStyles.Italic;
                                // The run turns italic once visited and gets a strikethrough when
                                // GoToFileResult returns false, meaning the file could not open,
                                // no point was found, or the text there no longer equals the
                                // match.
                                element.TextDecorations = GoToFileResult(mtch.GetTag(), matchIndx, true, false) ? null : TextDecorations.Strikethrough;
                            }
                            GetSuperFind().SelectItem(mtch);
                        }
                        return;
                    }
                var imgElement = e.OriginalSource as Image;
                if (imgElement != null)
                    if (imgElement.Name.Equals("imageExpandCollapse"))
                    {
                        e.Handled = true;
                        var node = imgElement.DataContext as ReplaceModeItem;
                        if (node != null)
                        {
                            node.IsExpanded = !node.IsExpanded;
                        }
                        return;
                    }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Add key-handling for results panel.
        /// </summary>
        private void tvw_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down step through matches via the search session, Left and Right jump to
                // edge matches (with Ctrl restricted to the selected match's category), and Return
                // navigates to the selected item; Handled is not set for any key.
                switch (e.Key)
                {
                    case Key.Down:
                        GetSuperFind().SearchSession().Execute(SearchDirection.Next);
                        break;

                    case Key.Up:
                        GetSuperFind().SearchSession().Execute(SearchDirection.Previous);
                        break;

                    case Key.Right:
                        {
                            if (!ModifierKeys2.IsCtrlDown())
                                GetSuperFind().SearchSession().SelectEdgeMatch(SearchDirection.Next, false);
                            else
                                GetSuperFind().SearchSession().SelectEdgeMatch(SearchDirection.Next, false, GetSelectedCategory());
                        }
                        break;

                    case Key.Left:
                        if (!ModifierKeys2.IsCtrlDown())
                            GetSuperFind().SearchSession().SelectEdgeMatch(SearchDirection.Previous, false);
                        else
                            GetSuperFind().SearchSession().SelectEdgeMatch(SearchDirection.Previous, false, GetSelectedCategory());
                        break;
                    case Key.Return:
                        {
                            if (GetSuperFind().GetSelectedItem() != null)
                                SelectMatch(GetSuperFind().GetSelectedItem(), true, true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion TreeView Control Event Handlers
        /// <summary>
        /// Repaints match highlights in a newly focused document when the current tab's results
        /// changed since that view was last painted; non-document windows are ignored after the
        /// base call.
        /// </summary>
        protected override void ShellWindowActivated(EnvDTE.Window GotFocus, EnvDTE.Window LostFocus)
        {
            base.ShellWindowActivated(GotFocus, LostFocus);
            if (!GotFocus.Kind.Equals("Document"))
                return;
            try
            {
                ProjectItem projectItem = null;
                IWpfTextView textView = null;
                // Failures getting the project item or view are swallowed and treated like a
                // missing view, which returns early below.
                try
                {
                    projectItem = GotFocus.ProjectItem;
                    textView = TextViewHelpers.GetWpfTextViewForItem(projectItem);

                }
                catch //When opening last file, then closing it seems to throw error.
                { }
                if (projectItem == null || textView == null)
                    return;
                bool needToAddActiveView = false;
                long velCheck = 0;
                needToAddActiveView = false;
                // Example: a view stored with offset 4 while the tab's offset is now 5 is updated
                // to 5 and repainted; a stored 5 means nothing to do; an unseen view is added and
                // repainted.
                if (viewResultOffsets[GetCurrentIndex()].TryGetValue(textView, out velCheck))
                {//textview exists in the dictionary
                    if (velCheck != GetSuperFind().ResultOffsets()[GetCurrentIndex()])
                    {
                        viewResultOffsets[GetCurrentIndex()][textView] = GetSuperFind().ResultOffsets()[GetCurrentIndex()];
                        needToAddActiveView = true;
                    }
                }
                else
                {
                    viewResultOffsets[GetCurrentIndex()].Add(textView, GetSuperFind().ResultOffsets()[GetCurrentIndex()]);
                    needToAddActiveView = true;
                }

                if (needToAddActiveView)
                {
                    // Only the first header whose ProjectItem equals the activated item is
                    // repainted, then the loop stops.
                    foreach (ReplaceModeItem node in GetResultSets()[GetCurrentIndex()].ItemsSource as ObservableCollection<ReplaceModeItem>)
                    {
                        if (node != null && node.ProjectItem == projectItem)
                        {
                            // Assign brushes on file open
                            SearchResultItem2 raw1 = node.Items.First();
                            if (raw1 != null)
                            {
                                // Only the first item's flag is checked, but positions are tracked
                                // for all items of the header at once.
                                if (!raw1.MatchLocationsGenerated)
                                    SearchMatchTracker.TrackMatchPositions(node.Items, textView);
                            }
                            // The view is cleared first so new markers do not stack on old ones.
                            GetSuperFind().GetPrimaryData().ClearView(textView);
                            GetSuperFind().GetPrimaryData().HighlightMatches(node.Items, textView);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Shows the result context menu for a match line; the match is stored through
        /// SetSecondValue only while the menu is open and cleared right after it closes.
        /// </summary>
        private void MatchHighlight_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var textblock = sender as MatchHighlightControl;
                if (textblock == null)
                    return;
                string Tag = textblock.Tag as string;
                if (Tag == null || Tag.Equals("R0"))
                    return;
                SearchResultItem2 matchCurrent = textblock.DataContext as SearchResultItem2;
                if (matchCurrent == null)
                    return;
                // Original backgrounds are saved in run order so they can be restored index by
                // index after the menu.
                var matchBkup = new List<Brush>(textblock.MatchRuns.Count);
                int i;
                for (i = 0; i < textblock.MatchRuns.Count; i++)
                {
                    matchBkup.Add(textblock.MatchRuns[i].Background);
                    textblock.MatchRuns[i].Background = textblock.BkgBrushMatchSelected;
                }
                GetSuperFind().GetHelper().SetSecondValue(matchCurrent);
                CommandID contextMenuId;
                // The click point is converted to screen coordinates because ShowContextMenu takes
                // screen positions.
                var point = this.PointToScreen(e.GetPosition(this));

                contextMenuId = new CommandID(ViewGuids.FirstGuid, 12853);
                ((MenuCommandService)PackageServices.GetCommandService()).ShowContextMenu(contextMenuId, (int)point.X, (int)point.Y);
                GetSuperFind().GetHelper().SetSecondValue(null);
                // Remove result-match highlighting
                if (!matchCurrent.IsFilteredOut)
                {
                    // Backgrounds are restored only if the match is not filtered out once the menu
                    // has closed; otherwise the selected brush stays.
                    for (i = 0; i < matchBkup.Count; i++)
                    {
                        textblock.MatchRuns[i].Background = matchBkup[i];
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        #endregion EventHandlers

        #region Functions
        /// <summary>
        /// Returns false on a null match, tag or item list; otherwise the match's position in its
        /// parent's item list is used as the match index for navigation.
        /// </summary>
        internal bool SelectMatch(TreeNodeItem matchCurrent, bool solution, bool useActiveWindow)
        {
            if (matchCurrent == null || matchCurrent.GetTag() == null || matchCurrent.GetItems() == null)
                return false;
            return GoToFileResult(matchCurrent.GetTag(), matchCurrent.GetItems().IndexOf(matchCurrent), useActiveWindow, false);
        }

        /// <summary>
        /// Returns true only from the branch where the text at the match location equals the
        /// expected text and is selected; failure to open the file or to find a location returns
        /// false after logging.
        /// </summary>
        private bool GoToFileResult(SearchResultItem2 result, int NextIx, bool useActiveView, bool scrollToFile)
        {
            if (result == null || result.Header.ProjectItem == null)
            {
                DebugLog.LogMessage("PROBLEM: Null result or projectitem");
                return false;
            }
            EnvDTE.ProjectItem item = result.Header.ProjectItem;

            // If the document could not be opened for the result-files projectitem...
            if (ProjectItemOpener.OpenProjectItem(item, true) == false)
            {
                DebugLog.LogMessage("Could not open the document location");
                return false;
            }
            IWpfTextView textView = TextViewHelpers.GetWpfTextViewForItem(item);

            SnapshotPoint? nullablePoint = new SnapshotPoint?();
            // Exceptions from views that have been disposed are swallowed, leaving the point empty
            // so the resync below runs.
            try
            {
                nullablePoint = GotoNextMatchInDoc(result, NextIx, textView);
            }
            catch 
            {
                //An Object has either been disposed or has been destroyed by VS
            }
            // Resync: positions are tracked again for all items of the header, the marker flag is
            // reset so HighlightMatches adds markers again, and the lookup is tried one more time.
            if (!nullablePoint.HasValue)
            {

                // Sync content with search result
                result.MatchLocationsGenerated = false;
                SearchMatchTracker.TrackMatchPositions(result.Header.Items, textView);
                // Color markers are lost on content change, need to re-apply
                result.EditorColorMarkersAdded = false;
                GetSuperFind().GetPrimaryData().HighlightMatches(result.Header.Items, textView);

                // try to get point after sync
                nullablePoint = GotoNextMatchInDoc(result, NextIx, textView);
            }
            if (nullablePoint.HasValue)
            {
                bool matchOK = false;

                if (scrollToFile == false)
                {
                    var curMatch = result.Matches[NextIx];

                    curMatch.SetMatchesSearch(true);

                    string matchText = string.Empty;

                    // In replace mode the node's Label is the text expected in the editor;
                    // otherwise its Text is.
                    string selectionText = result.IsReplaceMode ? curMatch.Label() : curMatch.Text;
                    try
                    {
                        // Reading past the end of the snapshot throws and is swallowed, leaving
                        // matchText empty, which counts as a mismatch.
                        matchText = nullablePoint.Value.Snapshot.GetText(nullablePoint.Value.Position, selectionText.Length);
                    }
                    catch 
                    {
                        //An Object has either been disposed or has been destroyed by VS
                    }
                    // Example: expecting "foo" where the buffer now reads "fob" takes the else
                    // branch: the match is marked visible, the active document is refreshed and
                    // the caret goes to the line start.
                    if (matchText != null && matchText.Equals(selectionText))
                    {
                        matchOK = true;
                        textView.Selection.Mode = TextSelectionMode.Box;
                        textView.Selection.Select(new SnapshotSpan(nullablePoint.Value, selectionText.Length), false);
                        textView.Caret.MoveTo(nullablePoint.Value);
                    }
                    else
                    {
                        curMatch.SetIsVisible(true);
                        GetSuperFind().GetPrimaryData().RefreshActiveDocument();
                        textView.Caret.MoveTo(nullablePoint.Value.GetContainingLine().Start);
                    }
                }
                else
                {
                    // select the whole line of the match
                    ITextSnapshotLine line = nullablePoint.Value.GetContainingLine();
                    textView.Caret.MoveTo(line.Start);
                    textView.Selection.Mode = TextSelectionMode.Box;
                    textView.Selection.Select(line.Extent, false);
                }

                // The editor takes focus only when the caller asked for the active view and it is
                // not already focused.
                if (useActiveView && !textView.HasAggregateFocus)
                {
                    textView.VisualElement.Focus();
                }
                result.IsSelected = true;

                return matchOK;
            }
            else
            {
                DebugLog.LogMessage("Could not get SnapshotPoint at match location");
            }
            return false;
        }

        /// <summary>
        /// Ensures that the visible lines are expanded and returns the match location
        /// </summary>
        SnapshotPoint? GotoNextMatchInDoc(SearchResultItem2 result, int NextIx, IWpfTextView textView)
        {
            // Maps the match's tracking point into the current snapshot, expands collapsed
            // outlining regions that touch the match and centers it; returns null when the match
            // has no tracking point, which makes GoToFileResult resync.
            TreeNodeItem mloc = result.Matches[NextIx];
            ITrackingPoint nextTP = mloc.GetTrackingPoint();
            if(nextTP!=null)
            {
                SnapshotPoint nextSSP = nextTP.GetPoint(nextTP.TextBuffer.CurrentSnapshot);
                // The span length is capped at the text left in the snapshot; a point at 98 in a
                // 100-character snapshot with a 5-character match gives a span of 2.
                SnapshotSpan search = new SnapshotSpan(nextSSP, Math.Min((result.IsReplaceMode ? mloc.Label() : mloc.Text).Length, nextSSP.Snapshot.Length - nextSSP.Position));

                // Expand the collapsed regions covering the match
                IOutliningManager manager = GetOutliningService().GetOutliningManager(textView);
                if (manager != null)
                {
                    foreach (var visibleCollapsedRegion in manager.GetCollapsedRegions(search))
                    {
                        manager.Expand(visibleCollapsedRegion);
                    }
                }

                // Ensure correct display
                textView.ViewScroller.EnsureSpanVisible(search, EnsureSpanVisibleOptions.AlwaysCenter);
                return nextSSP;
            }
            return null;
        }

        /// <summary>
        /// A non-empty message hides the current tab's tree and shows the label; null or empty does
        /// the reverse. The display is then flushed so the change appears at once.
        /// </summary>
        internal void SetStatusText(string message)
        {
            statusLabel.Content = message;
            if (String.IsNullOrEmpty(message))
            {
                GetResultSets()[GetCurrentIndex()].Visibility = Visibility.Visible;
                SetStatusVisible(false);
            }
            else
            {
                GetResultSets()[GetCurrentIndex()].Visibility = Visibility.Collapsed;
                SetStatusVisible(true);
            }
            SyncResultTreeWithCode();
        }

        /// <summary>
        /// Sums the match counts of every result in the current tab on a background thread and
        /// writes the total to the status bar; the tab index is read when the thread runs, not when
        /// it is started.
        /// </summary>
        internal void StartCountingResults()
        {
            System.Threading.Thread th2 = new System.Threading.Thread(delegate()
            {
                try
                {
                    int sumItems = 0;
                    foreach (ReplaceModeItem headerItem in GetSuperFind().ResultCollections()[GetCurrentIndex()])
                    {
                        foreach (SearchResultItem2 item in headerItem.Items)
                        {
                            sumItems += item.Matches.Count;
                        }
                    }
                    PackageServices.GetStatusBar().SetText(String.Format("SuperFind result count: {0}", sumItems));
                }
                catch (ThreadAbortException)
                { }
                catch(Exception ex)
                {
                    DebugLog.LogException(ex);
                }
            });
            th2.Start();
        }
        internal void SetStatusVisible(bool e)
        {
            statusLabel.Visibility = (e == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// Unlike SetStatusText, always shows the current tab's tree and hides the label.
        /// </summary>
        internal void ClearStatus()
        {
            statusLabel.Content = String.Empty;
            statusLabel.Visibility = System.Windows.Visibility.Collapsed;

            // Visualize current tab and clears any message
            GetResultSets()[GetCurrentIndex()].Visibility = System.Windows.Visibility.Visible;
            SyncResultTreeWithCode();
        }

        /// <summary>
        /// Blocks the calling UI thread in a nested dispatcher frame until a Render-priority
        /// callback runs, so pending higher-priority work, such as the visibility changes made just
        /// before, is processed before the caller continues.
        /// </summary>
        private void SyncResultTreeWithCode()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new DispatcherOperationCallback(delegate
                {
                    frame.Continue = false;
                    return null; }), null);
           Dispatcher.PushFrame(frame);
        }
        #endregion Functions

        #region Public Methods

        /// <summary>
        /// Sets the tool window's selected index to 1 and the current tab to 0, clears the status
        /// text and refreshes command states; tree visibility is not changed here.
        /// </summary>
        public void ResetResultSetTabs()
        {
            GetSuperFind().GetToolWindow().SetSelectedIndex(1);
            SetCurrentIndex(0);

            GetSuperFind().SetStatusText(null, 0);
            PackageServices.RefreshCommands();
        }
        #endregion Public Methods
    }
    #endregion ToolWindow Class
}
