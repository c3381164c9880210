/*
 * Carries out CodeMap item actions on an editor view: navigating, selecting, cutting, moving,
 * copying, removing and highlighting code blocks. NavigateToItem dispatches on the kind of item.
 * Code elements and workbench file items go through NavigateToCodeElement, implemented-interface
 * groups recurse into their first child, and regions and named bookmarks move the caret directly;
 * after a successful navigation the method is marked, optionally expanded and recorded in history.
 * The editing actions all begin with SelectItem, which turns an item into a selection of whole
 * lines; cut and remove always run inside the DTE undo context, and move does so when asked,
 * aborting that context on failure. Errors are logged and reported through a bool and a message
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.MethodBlockMarker.UI;

static class CodeMapNavigation
{
    /// <summary>
    /// Navigate to a target item in a given direction
    /// </summary>
    public static bool NavigateToItem(CodeMapItem item, bool toEnd, IWpfTextView textView, HistoryManager history, CodeMapOutliningSync outliningSync, ScrollMapMargin scrollMap, App.CodeMap.CodeMapMargin margin, ITextSearchService textSearchService, CodeContextKind contextKind, bool fromMap)
    {
        // This starts as the given view but is replaced by the opened file's own view for
        // workbench items, so that marking and focus act on the view that was actually navigated.
        IWpfTextView activeTextView;
        bool result = false;

        try
        {
            if (item == null)
                return result;

            // While activation is disabled nothing happens and false is returned, before any check
            // of the item's kind.
            if (PackageServices.Activation == ActivationState.Disabled)
                return false;

            activeTextView = textView;
            // Ordinary code elements and workbench items take this branch; the three special kinds
            // are handled below in the order interface, region, named bookmark.
            if (!item.IsImplementedInterface &&
                !item.IsRegion &&
                !item.IsNamedBookmark)
            {
                CodeModelElement ce = null;
                if (!item.IsWorkbenchItem)
                {
                    ce = item.CodeElement;
                    result = NavigateToCodeElement(ce, activeTextView, toEnd, fromMap);
                }
                else
                {
                    // it is a file or folder
                    if (!item.WorkbenchItemPath.EndsWith(" (named bookmark)") &&
                        item.ProjectItem != null &&
                        ProjectItemOpener.OpenProjectItem(item.ProjectItem, true))
                    {
                        ce = item.ResolveCodeElement();

                        if (ce == null)
                        {
                            margin.ShowMessage("Invalid item", MessageKind.Error);
                            return result;
                        }
                        ce.GetContext().ApplyStoredStateToCodeElement(true);

                        // The view is looked up after the file is opened, so it can differ from
                        // textView; when no view is found the result stays false.
                        activeTextView = TextViewHelpers.GetWpfTextViewForItem(item.ProjectItem);
                        if (activeTextView != null)
                        {
                            #region Expand codeElement before navigating

                            IEnumerable<ICollapsible> allRegions = null;
                            ITextSnapshot currentSnapshot = activeTextView.TextBuffer.CurrentSnapshot;
                            IOutliningManager outliningManager = PackageServices.GetOutliningManagerService().GetOutliningManager(activeTextView);
                            try
                            {
                                // Collapsed outlining regions that intersect the element's span
                                // are expanded before the caret moves, so the target is not left
                                // hidden; if GetAllRegions fails, the failure is logged and
                                // expansion is skipped.
                                allRegions = outliningManager.GetAllRegions(new SnapshotSpan(currentSnapshot, ce.GetElementSpanAt(currentSnapshot)));
                            }
                            catch (Exception ex)
                            {
                                DebugLog.LogException(ex);
                            }

                            if (allRegions != null)
                            {
                                foreach (ICollapsible region in allRegions)
                                {
                                    // validate the region still exists
                                    try
                                    {
                                        // Each region is checked separately and its errors are
                                        // ignored, so one stale region does not stop the rest from
                                        // being expanded.
                                        if (region.IsCollapsed)
                                        {
                                            ICollapsed collapsed = region as ICollapsed;
                                            outliningManager.Expand(collapsed);
                                        }
                                    }
                                    catch { } // ignore exceptions
                                }
                            }
                            #endregion

                            result = NavigateToCodeElement(ce, activeTextView, toEnd, fromMap);
                        }
                    }
                }

                if (result == true)
                {
                    // The marker can be null for views that have none, and in that case both
                    // marking and history highlighting are skipped.
                    MethodBlockMarker marker = MethodBlockMarkerAccessor.GetMethodBlockMarker(activeTextView);
                    if (marker != null)
                        marker.MarkMethodTimed(ce);

                    #region Expand the navigated method if option is set
                    // Class items are never expanded here, and they are never recorded in history
                    // below.
                    if (!item.IsClassType && SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ExpandMethodOnNavigation)
                    {
                        try
                        {
                            outliningSync.ExpandItem(item);
                        }
                        catch { } // expand shouldn't block down the line execution
                    }
                    #endregion

                    #region Record item's usage in history

                    // Workbench items are not recorded either; every recorded navigation adds one
                    // history entry and raises the usage count by exactly one.
                    if (!item.IsClassType && !item.IsWorkbenchItem && history != null)
                    {
                        history.AddHistoryEntry(item);
                        item.UsageCount += 1;
                        if (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_HighlightHistoryInCode && marker != null)
                            marker.MarkMethod(ce, HighlightColor.CodeMapHistory);

                        PackageServices.GetPackage().GetCodeMapState().OnSelectionChanged(item);
                    }
                    #endregion

                }

            }
            else if (item.IsImplementedInterface)
            {
                // An implemented-interface item navigates to its first child only, passing the
                // same arguments; an empty group returns false.
                if (item.Items.Count > 0)
                    result = NavigateToItem(item.Items[0], toEnd, activeTextView, history, outliningSync, scrollMap, margin, textSearchService, contextKind, fromMap);
            }
            else if (item.IsRegion)
            {
                // For a region, the caret moves to the region's start with minimal scrolling, and
                // nothing is expanded, unlike the named bookmark branch below.
                if (!activeTextView.HasAggregateFocus)
                    activeTextView.VisualElement.Focus();

                SnapshotPoint regionStart = item.RegionExtent.GetStartPoint(activeTextView.TextBuffer.CurrentSnapshot);
                activeTextView.ViewScroller.EnsureSpanVisible(new SnapshotSpan(regionStart, 1), EnsureSpanVisibleOptions.MinimumScroll);
                activeTextView.Caret.MoveTo(regionStart);
                result = true;
            }
            else if (item.IsNamedBookmark)
            {
                if (!activeTextView.HasAggregateFocus)
                    activeTextView.VisualElement.Focus();

                ITextSnapshot snapshot = activeTextView.TextBuffer.CurrentSnapshot;
                // The bookmark's tracking span is mapped onto the current snapshot, and any
                // outlining block at its start is expanded first when outliningSync is given.
                Span bookmarkSpan = item.NamedBookmark.GetSpan().GetSpan(snapshot);
                SnapshotSpan bookmarkSnapshotSpan = new SnapshotSpan(snapshot, bookmarkSpan);
                if (outliningSync != null)
                    outliningSync.ExpandItemAtPosition(bookmarkSnapshotSpan.Start.Position);

                activeTextView.ViewScroller.EnsureSpanVisible(bookmarkSnapshotSpan, EnsureSpanVisibleOptions.MinimumScroll);
                activeTextView.Caret.MoveTo(bookmarkSnapshotSpan.Start);
                result = true;
            }
        }
        catch (Exception e)
        {
            // The result is returned as it stood when the exception was thrown, so a failure after
            // navigation has succeeded still returns true.
            DebugLog.LogException(e);
        }

        return result;
    }


    /// <summary>
    /// Moves the caret to the element and centers it in the view; it returns false only for a null
    /// item or when the element's project item can't be obtained.
    /// </summary>
    private static bool NavigateToCodeElement(CodeModelElement item, IWpfTextView activeTextView, bool toEnd, bool fromMap)
    {
        bool result = false;
        if (item == null) return result;

        if (!activeTextView.HasAggregateFocus)
            activeTextView.VisualElement.Focus();

        EnvDTE.ProjectItem pi = null;
        try
        {
            pi = item.GetContext().GetProjectItem();
        }
        catch { }

        if (pi == null) return result;

        // The file is opened in its primary view if no view of it is open, and open failures are
        // ignored; the caret is still moved in activeTextView either way.
        if (!pi.IsOpen[EnvDTE.Constants.vsViewKindAny])
        {
            try
            {
                pi.Open(EnvDTE.Constants.vsViewKindPrimary);
            }
            catch { }
        }

        ITextCaret caret = activeTextView.Caret;
        ITextSnapshot snapshot = activeTextView.TextBuffer.CurrentSnapshot;

        // For keyboard navigation (fromMap false) with a body span, the caret goes to the body's
        // start, or its end when toEnd is set; clicks from the map, or elements with no body span,
        // go to the element's start and ignore toEnd.
        if (!fromMap && item.GetBodyTrackingSpan() != null)
            caret.MoveTo(toEnd ? item.GetBodyTrackingSpan().GetEndPoint(snapshot) : item.GetBodyTrackingSpan().GetStartPoint(snapshot));
        else
            caret.MoveTo(item.GetElementTrackingSpan().GetStartPoint(snapshot));


        // A one-character span at the new caret position is always centered, even when it is
        // already visible.
        activeTextView.ViewScroller.EnsureSpanVisible(new SnapshotSpan(snapshot,
            (int)caret.Position.BufferPosition, 1), EnsureSpanVisibleOptions.AlwaysCenter);

        result = true;

        return result;
    }

    /// <summary>
    /// Select item's body
    /// </summary>
    public static bool SelectItem(CodeMapItem item, CodeMapOutliningSync outliningSync, IEditorOperations editorOps, ITextView activeTextView)
    {
        // Code elements use their full body span and regions use their outlining extent; if no
        // span is found, nothing is selected and false is returned.
        try
        {
            SnapshotSpan? span = null;
            if (!item.IsRegion)
            {
                if (item.CodeElement != null)
                {
                    System.Nullable<SnapshotSpan> selectionSpan;

                    selectionSpan = CodeElementSpans.GetFullBodySnapshotSpan(item.CodeElement, activeTextView);

                    // A span equal to CodeElementSpans.EmptySpan is treated the same as having no
                    // span.
                    if (selectionSpan.HasValue && selectionSpan.Value.Span != CodeElementSpans.EmptySpan)
                    {
                        span = selectionSpan;
                    }
                    else
                    {
                        //  will happen on short methods or lines not lines/empty
                        DebugLog.LogMessage("Could not extract full body span in ItemOperations.Select");
                    }
                }
                else
                {
                    DebugLog.LogMessage("Null CodeElement in ItemOperations.Select");
                }
            }
            else
            {
                // Region items are resolved through outliningSync, which therefore must be
                // non-null for regions; a null value throws, and the exception is logged below.
                ICollapsible collapsed = outliningSync.FindCollapsibleForItem(item);

                if (collapsed != null)
                    span = collapsed.Extent.GetSpan(activeTextView.TextBuffer.CurrentSnapshot);
                else
                    DebugLog.LogMessage("Null ICollapsible in ItemOperations.Select");
            }
            if (span.HasValue)
            {
                SelectSpan(span.Value, editorOps);
                return true;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }

        // This is reached on every failure path, including after an exception has been logged.
        DebugLog.LogMessage("Nothing to select in ItemOperations.Select");

        return false;
    }

    private static void SelectSpan(SnapshotSpan codeElementSpan, IEditorOperations editorOperations)
    {
        // The selection is reset first so that an earlier selection's anchor does not become the
        // start of the new one.
        editorOperations.ResetSelection();
        editorOperations.TextView.Caret.MoveTo(codeElementSpan.Start); // pivot point
        editorOperations.MoveToStartOfLine(false);
        editorOperations.ExtendSelection(codeElementSpan.End.Position);
        // Extending one line down and then back to column 0 makes the selection end at the start
        // of the following line.
        editorOperations.MoveLineDown(true);
        editorOperations.MoveToStartOfLine(true);
    }

    /// <summary>
    /// Cut the item IF item is a codeElement inline must rethink
    /// </summary>
    public static bool CutItem(CodeMapItem item, ObservableCollection<CodeMapItem> items, CodeMapOutliningSync outliningSync, IEditorOperations editorOperations, ITextView activeTextView, bool dontCheckUndoContextOpen, out string result)
    {
        bool success = true;
        result = string.Empty;

        #region  UndoContext
        // The cut only runs when no undo context is already open; opening one here makes the
        // editor cut undo as a single named step.
        EnvDTE.UndoContext action = null;
        try
        {
            action = PackageServices.GetDte().UndoContext;

            if (!action.IsOpen)
            {
                action.Open(String.Format("Cut {0} '{1}'", item.IsRegion ? "region" : "element", item.DisplayText), false);
                if (SelectItem(item, outliningSync, editorOperations, activeTextView))
                {
                    if (!editorOperations.CanCut || !editorOperations.CutSelection())
                    {
                        result = "Error returned, cannot cut";
                        success = false;
                    }
                    else
                    {
                        // The item is taken out of the map's list only after the editor cut has
                        // succeeded.
                        items.Remove(item);
                    }
                }
                else
                {
                    result = "Error while selecting, cannot cut";
                    success = false;
                }

                // On failure the undo context is aborted; on success it is closed, which commits
                // the cut as one undo step.
                if (action != null && action.IsOpen)
                {
                    if (!success)
                    {
                        action.SetAborted();
                        DebugLog.LogException(result, null);
                    }
                    else
                        action.Close();
                }
            }
            else
            {
                result = "Undo context already open, cannot cut";
                success = false;
            }
        }
        catch (Exception e)
        {
            result = "Exception, cannot cut";
            success = false;
            DebugLog.LogException(result, e);
            if (action != null && action.IsOpen)
                action.SetAborted();
        }
        #endregion

        return success;
    }

    /// <summary>
    /// Move the item before or after another item
    /// </summary>        
    public static bool MoveItem(CodeMapItem item, CodeMapItem anchor, bool before, CodeMapOutliningSync outliningSync, IEditorOperations editorOperations, ITextView activeTextView, bool setUndoContext, out string result)
    {
        bool success = true;
        result = string.Empty;

        EnvDTE.UndoContext action = null;
        try
        {
            if (setUndoContext)
                action = PackageServices.GetDte().UndoContext;

            // With setUndoContext false, no context is opened and none is checked, so the move
            // joins whatever the caller has open; with it true, an already open context stops the
            // move.
            if (!setUndoContext || !action.IsOpen)
            {
                if (setUndoContext)
                    action.Open(String.Format("Move {0} '{1}'", item.IsRegion ? "region" : "element", item.DisplayText), false);
                if (SelectItem(item, outliningSync, editorOperations, activeTextView))
                {
                    ITextSnapshot snapshot = null;
                    ITextViewLine line = null;
                    // The selected text is captured before deletion because it is the only copy
                    // that gets reinserted.
                    string selectedText = editorOperations.SelectedText;
                    if (!editorOperations.CanDelete || !editorOperations.Delete())
                    {
                        result = "Error while deleting, cannot move";
                        success = false;
                    }
                    else
                    {
                        System.Nullable<SnapshotPoint> dest = null;

                        // The destination is computed on the snapshot taken after the deletion, so
                        // the anchor's position already reflects the removed text.
                        snapshot = activeTextView.TextBuffer.CurrentSnapshot;
                        if (anchor.IsRegion)
                        {
                            var span = anchor.RegionExtent.GetSpan(snapshot);
                            // For a region anchor, before means the start of its extent and after
                            // means its end.
                            dest = before ? span.Start : span.End;
                        }
                        else
                        {
                            SnapshotSpan? span = CodeElementSpans.GetFullBodySnapshotSpan(anchor.CodeElement, activeTextView);
                            if (span.HasValue)
                                if (before)
                                    dest = span.Value.Start;
                                else
                                {
                                    var nextLine = snapshot.GetLineFromLineNumber(snapshot.GetLineFromPosition(span.Value.Span.End).LineNumber);
                                    dest = nextLine.Start;
                                }
                        }

                        // When no destination can be found, the text has already been deleted, so
                        // the move is reported as failed. An undo context opened here is aborted in
                        // that case.
                        if (dest.HasValue)
                        {
                            // If the destination's view line can't be found, the move reports
                            // failure even though the text has already been deleted.
                            line = activeTextView.GetTextViewLineContainingBufferPosition(dest.Value);
                            if (line != null)
                            {
                                // Offset 0 puts the caret at the left edge of that view line
                                // before it is adjusted by line.
                                editorOperations.MoveCaret(line, 0, false);
                                if (!before)
                                    editorOperations.MoveLineDown(false);
                                editorOperations.MoveToStartOfLine(false);
                                // The overall success is whatever InsertText reports.
                                success = editorOperations.InsertText(selectedText);
                            }
                            else
                            {
                                result = "Could not detect destination, cannot move";
                                success = false;
                            }
                        }
                        else
                        {
                            result = "Could not detect destination, cannot move";
                            success = false;
                        }
                    }
                }
                else
                {
                    result = "Error while selecting, cannot move";
                    success = false;
                }

                // The undo context is closed or aborted only when this method opened it, that is,
                // when setUndoContext is set.
                if (setUndoContext && action != null && action.IsOpen)
                {
                    if(!success)
                    {
                        action.SetAborted();
                        DebugLog.LogException(result, null);
                    }
                    else
                        action.Close();

                }
            }
            else
            {
                result = "Undo context already open, cannot move";
                success = false;
            }
        }
        catch (Exception e)
        {
            result = "Exception, cannot move";
            success = false;
            DebugLog.LogException(result, e);
            // A failure while aborting is ignored, so the method still returns false with its
            // message.
            if (action != null && setUndoContext && action.IsOpen)
                try
                {
                    action.SetAborted();
                }
                catch { }
        }

        return success;
    }

    /// <summary>
    /// Copy the item's body to the clipboard
    /// </summary>
    public static bool CopyItem(CodeMapItem item, CodeMapOutliningSync outliningSync, IEditorOperations editorOperations, ITextView activeTextView, bool deselectFocusHostToVs, out string result)
    {
        bool success = true;
        result = string.Empty;

        //We get the initial position before selection and restore it after copying.
        //We do this because selecting changes the VirtualSnapshotPoint. This trick makes the app keep the VirtualSnapshotPoint
        try
        {
            VirtualSnapshotPoint currentPoint = editorOperations.TextView.Caret.Position.VirtualBufferPosition;
            // Selecting moves the caret; the position saved above is restored below on both the
            // success and failure paths, but not after an exception.
            if (SelectItem(item, outliningSync, editorOperations, activeTextView))
            {
                if (!editorOperations.CopySelection())
                {
                    result = "Error returned, cannot copy";
                    success = false;
                }
            }
            else
            {
                result = "Error while selecting, cannot copy";
                success = false;
            }
            // The selection is collapsed back to the saved point, which is then centered in the
            // view.
            editorOperations.SelectAndMoveCaret(currentPoint, currentPoint, TextSelectionMode.Stream, EnsureSpanVisibleOptions.AlwaysCenter);

            var wpfTextView = editorOperations.TextView as IWpfTextView;
            // The editor view is given focus again when it is a WPF view.
            if (wpfTextView != null)
                wpfTextView.VisualElement.Focus();
        }
        catch (Exception e)
        {
            result = "Exception, cannot copy";
            DebugLog.LogException(e);
            success = false;
        }

        return success;
    }

    /// <summary>
    /// Remove the item IF item is a code item inline must rethink
    /// </summary>        
    public static bool RemoveItem(CodeMapItem item, ObservableCollection<CodeMapItem> items, CodeMapOutliningSync outliningSync, IEditorOperations editorOperations, ITextView activeTextView, out string result)
    {
        bool success = true;
        result = string.Empty;

        #region  UndoContext
        EnvDTE.UndoContext action = null;
        try
        {
            action = PackageServices.GetDte().UndoContext;
            if (!action.IsOpen)
            {
                // This follows the same flow as CutItem, but uses Delete, so the removed text does
                // not go to the clipboard.
                action.Open(String.Format("Remove {0} '{1}'", item.IsRegion ? "region" : "element", item.DisplayText), false);
                if (SelectItem(item, outliningSync, editorOperations, activeTextView))
                {
                    if (!editorOperations.CanDelete || !editorOperations.Delete())
                    {
                        result = "Error returned, cannot remove";
                        success = false;
                    }
                    else
                    {
                        // The item is removed from the list only after the editor deletion has
                        // succeeded.
                        items.Remove(item);
                    }
                }
                else
                {
                    result = "Error while selecting, cannot remove";
                    success = false;
                }

                if (action != null && action.IsOpen)
                {
                    if (!success)
                    {
                        action.SetAborted();
                        DebugLog.LogException(result, null);
                    }
                    else
                        action.Close();
                }
            }
            else
            {
                result = "Undo context already open, cannot remove";
                success = false;
            }
        }
        catch (Exception e)
        {
            result = "Exception, cannot remove";
            success = false;
            DebugLog.LogException(e);
            if (action != null && action.IsOpen)
                try
                {
                    action.SetAborted();
                }
                catch { }
        }
        #endregion

        return success;
    }

    private static MarkerSpansProvider GetMarkerSpansProvider(IWpfTextView textView)
    {
        // The provider may be null, and every caller checks for that before using it.
        return PackageServices.GetPackage().GetCodeHighlighting().GetCodeMarkerForView(textView);
    }


    /// <summary>
    /// Apply CodeMap highlight(or remove) color to element's code block span.
    /// </summary>
    public static void HighlightItem(CodeMapItem item, IWpfTextView srctv)
    {
        try
        {
            // The item's own InCodeHighlightColor is used; HighlightColor.None clears the
            // highlight instead of adding one.
            HighlightItemInColor(item, srctv, item.InCodeHighlightColor);
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    /// <summary>
    /// Apply CodeMap highlight(or remove) color to element's code block span.
    /// </summary>
    public static void HighlightItemInColor(CodeMapItem item, IWpfTextView srctv, HighlightColor highlightColor)
    {
        try
        {
            SnapshotSpan span;
            // The span comes from the region's extent or from the element's tracking span on the
            // current snapshot; a missing region or element means nothing is done.
            if (item.IsRegion)
            {
                if (item.Region == null) return;
                span = item.RegionExtent.GetSpan(srctv.TextBuffer.CurrentSnapshot);
            }
            else
            {
                if (item.CodeElement == null) return;
                span = item.CodeElement.GetElementTrackingSpan().GetSpan(srctv.TextBuffer.CurrentSnapshot);
            }

            // None removes marker spans over the item's span rather than adding any.
            if (highlightColor == HighlightColor.None)
            {
                MarkerSpansProvider markerSpansProvider = GetMarkerSpansProvider(srctv);
                if (markerSpansProvider != null)
                    markerSpansProvider.RemoveSpansAndRaise(span);
            }
            else if (highlightColor == HighlightColor.CodeMapHistory || highlightColor == HighlightColor.ForNavigate)
            {
                MethodBlockMarker marker = MethodBlockMarkerAccessor.GetMethodBlockMarker(srctv);
                if (marker != null)
                    marker.MarkMethod(item.CodeElement, highlightColor);
            }
            else
            {
                MarkerSpansProvider markerSpansProvider = GetMarkerSpansProvider(srctv);
                MarkerKind markerKind;
                // Other colors are mapped through the table below, so for example Cyan becomes a
                // Blue marker; colors missing from the table are silently ignored.
                if (highlightMarkerKinds.TryGetValue(highlightColor, out markerKind) && markerSpansProvider != null)
                    markerSpansProvider.AddSpan(span, markerKind);
            }
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    /// <summary>
    /// Maps eight highlight colors onto six marker kinds: Cyan shares Blue, and Magenta shares
    /// Purple.
    /// </summary>
    private static Dictionary<HighlightColor, MarkerKind> highlightMarkerKinds = new Dictionary<HighlightColor, MarkerKind>()
    {
        {HighlightColor.Blue, MarkerKind.Blue},
        {HighlightColor.Cyan, MarkerKind.Blue},
        {HighlightColor.Green, MarkerKind.Green},
        {HighlightColor.Gray, MarkerKind.Gray},
        {HighlightColor.Purple, MarkerKind.Purple},
        {HighlightColor.Magenta, MarkerKind.Purple},
        {HighlightColor.Red, MarkerKind.Red},
        {HighlightColor.Yellow, MarkerKind.Yellow}
    };

    public static void ClearItemHighlight(CodeMapItem item, IWpfTextView srctv)
    {
        try
        {
            MethodBlockMarker marker = MethodBlockMarkerAccessor.GetMethodBlockMarker(srctv);
            if (marker != null)
                marker.UnmarkMethodDeferred(item.CodeElement);
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    public static void ClearHistoryHighlight(IWpfTextView srctv)
    {
        try
        {
            MethodBlockMarker marker = MethodBlockMarkerAccessor.GetMethodBlockMarker(srctv);
            if (marker != null)
            {
                // This clears every CodeMapHistory mark in the view, not just the mark of a single
                // item.
                marker.UnmarkColor(HighlightColor.CodeMapHistory);
            }
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

}
