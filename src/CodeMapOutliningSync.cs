/*
 * Keeps the editor's outlining state and a code map tree in step in both directions. When the
 * editor expands or collapses regions, the handlers map each region to a CodeMapItem and then set
 * that item's IsExpanded and raise the region-changed event. A #region block is matched by its
 * exact extent through the tree. Any other region is matched by finding the owning type
 * declaration at the region's midpoint and checking that the type starts on the same line. In the
 * other direction, ExpandItem and CollapseItem find the editor collapsible for an item and drive
 * the outlining manager. They set isExpanding or isCollapsing first, so the editor event that
 * echoes back is skipped once. LoadSyncSettings must run for editor-to-map syncing to happen,
 * because both sync flags start false, and HookOutliningEvents must run for the handlers to be
 * called at all.
 */
using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeMap;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class CodeMapOutliningSync
{
    private readonly IOutliningManagerService olman;
    private readonly BufferMethodTracker methodTracker;
    private readonly MiniViewTreeView treeView;
    private readonly IWpfTextView textView;
    /// <summary>
    /// Each flag is set by ExpandItem or CollapseItem just before they drive the outlining manager.
    /// The next matching handler call clears it and returns without touching the tree, so the map
    /// does not react to its own change.
    /// </summary>
    private Boolean isCollapsing = false;
    private Boolean isExpanding = false;
    /// <summary>
    /// Both flags stay false until LoadSyncSettings runs, and the editor handlers sync only when
    /// both are true.
    /// </summary>
    private Boolean syncEnabled;
    private Boolean syncCollapsingEnabled;
    /// <summary>
    /// Held by reference from the caller; maps the type declaration found by the method tracker to
    /// its tree item.
    /// </summary>
    private Dictionary<CodeModelElement, CodeMapItem> nodeToViewModelDict;
    /// <summary>
    /// Backing delegate for the region-changed notification; it is changed only through the
    /// compare-exchange loops below.
    /// </summary>
    private EventHandler<RegionEventArgs> regionChanged;



    public CodeMapOutliningSync(IOutliningManagerService olman, IWpfTextView textView, BufferMethodTracker methodTracker, MiniViewTreeView treeView, Dictionary<CodeModelElement, CodeMapItem> nodeToViewModelDict)
    {
        this.olman = olman;
        this.textView = textView;
        this.nodeToViewModelDict = nodeToViewModelDict;
        this.methodTracker = methodTracker;
        this.treeView = treeView;
    }

    /// <summary>
    /// Looked up from the service for textView on each access rather than stored.
    /// </summary>
    private IOutliningManager CurrentOutliningManager
    {
        get
        {
            return olman.GetOutliningManager(textView);
        }
    }

    /// <summary>
    /// Reads both flags from settings; changes in settings take effect only after this is called
    /// again.
    /// </summary>
    public void LoadSyncSettings()
    {
        syncEnabled = Settings.Default.CM_SyncEnabled;
        syncCollapsingEnabled = Settings.Default.CM_SyncCollapsingEditorToCodeMap;
    }

    /// <summary>
    /// Each call adds one more subscription to each of the two events.
    /// </summary>
    public void HookOutliningEvents()
    {
        CurrentOutliningManager.RegionsCollapsed += CurrentOutliningManager_RegionsCollapsed;
        CurrentOutliningManager.RegionsExpanded += CurrentOutliningManager_RegionsExpanded;
    }

    /// <summary>
    /// Lock-free add: builds the combined delegate from a snapshot of the field and publishes it
    /// only if the field still holds that snapshot. If another thread changed the field in between,
    /// it retries with the newer value.
    /// </summary>
    public void AddRegionChanged(EventHandler<RegionEventArgs> handler)
    {
        EventHandler<RegionEventArgs> current = regionChanged;
        EventHandler<RegionEventArgs> previous;
        do
        {
            previous = current;
            var combined = (EventHandler<RegionEventArgs>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref regionChanged, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Mirrors AddRegionChanged using Delegate.Remove. A handler that is not in the list leaves it
    /// unchanged, and the loop exits after one pass.
    /// </summary>
    public void RemoveRegionChanged(EventHandler<RegionEventArgs> handler)
    {
        EventHandler<RegionEventArgs> current = regionChanged;
        EventHandler<RegionEventArgs> previous;
        do
        {
            previous = current;
            var remaining = (EventHandler<RegionEventArgs>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref regionChanged, remaining, previous);
        } while (current != previous);
    }

    protected void OnRegionChanged(CodeMapItem selectedNode)
    {
        // Copies the field to a local so that a concurrent remove between the null check and the
        // call cannot leave a null delegate to invoke.
        var eventHandler = this.regionChanged;
        if (eventHandler != null)
        {
            eventHandler(this, new RegionEventArgs(selectedNode));
        }
    }

    /// <summary>
    /// If the expanded regions contain ones outline-mapped to CST's, find & select them on CodeMap.
    /// </summary>
    private void CurrentOutliningManager_RegionsExpanded(object sender, RegionsExpandedEventArgs e)
    {
        // A set flag means ExpandItem raised this event. The flag is cleared and the event
        // skipped, so only this one event is consumed.
        if (isExpanding)
        {
            isExpanding = false;
            return;
        }
        if (!syncEnabled || !syncCollapsingEnabled) return;

        try
        {
            treeView.UseAnimations = false;
            // Each expanded region that maps to an item marks the item expanded and notifies
            // listeners with it; regions with no item are ignored.
            foreach (ICollapsible ic in e.ExpandedRegions)
            {
                CodeMapItem nvm = OutlinedNode(ic);
                if (nvm != null)
                {
                    nvm.IsExpanded = true;
                    OnRegionChanged(nvm);
                }
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }


    /// <summary>
    /// If the collapsed regions contain ones outline-mapped to CST's, find & select them on CodeMap.
    /// </summary>
    private void CurrentOutliningManager_RegionsCollapsed(object sender, RegionsCollapsedEventArgs e)
    {
        // A set flag means CollapseItem raised this event; it is consumed once, in the same way as
        // isExpanding.
        if (isCollapsing)
        {
            isCollapsing = false;
            return;
        }
        if (!syncEnabled || !syncCollapsingEnabled) return;

        try
        {
            treeView.UseAnimations = false;
            foreach (ICollapsed ic in e.CollapsedRegions)
            {
                CodeMapItem nvm = OutlinedNode(ic);
                if (nvm != null)
                {
                    nvm.IsExpanded = false;
                    OnRegionChanged(nvm);
                }
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }

    /// <summary>
    /// Returns the tree item for an editor collapsible, or null when nothing matches or the lookup
    /// throws.
    /// </summary>
    private CodeMapItem OutlinedNode(ICollapsible itemCollapsible)
    {
        if (itemCollapsible == null) return null;

        CodeMapItem nvmret;
        try
        {
            // A region whose collapsed hint text starts with "#region " (compared without regard
            // to case) is looked up by exact extent among the tree's region items. Any other
            // region goes through the type lookup.
            if (itemCollapsible.CollapsedHintForm != null && itemCollapsible.CollapsedHintForm.ToString().StartsWith("#region ", true, System.Globalization.CultureInfo.CurrentCulture))
            {
                nvmret = itemCollapsible.CollapsedForm == null ? null : OutlinedRegion(itemCollapsible.Extent, treeView.Items);
            }
            else
            {
                var snap = itemCollapsible.Extent.TextBuffer.CurrentSnapshot;
                // Probes the middle of the collapsible's span rather than its edges. For example,
                // a span starting at 100 with length 40 probes position 120.
                TypeDeclarationWrapper cst = methodTracker.FindOwnerNodeAt(itemCollapsible.Extent.GetSpan(snap).Start + (itemCollapsible.Extent.GetSpan(snap).Length / 2));

                if (cst == null) nvmret = null;
                else
                {
                    CodeMapItem nvm = null;
                    // A type counts only if it has a tree item, and then only if the collapsible
                    // starts on the same line as the type's element span. A nested collapsible
                    // that starts on another line inside the type therefore yields null.
                    if (!nodeToViewModelDict.TryGetValue(cst, out nvm)) nvmret = null;
                    else
                    {
                        // Check if any in the same lines
                        if (
                            itemCollapsible.Extent.GetStartPoint(snap).GetContainingLine().LineNumber
                            == cst.GetElementTrackingSpan().GetStartPoint(snap).GetContainingLine().LineNumber
                            )
                            nvmret = nvm;
                        else
                            nvmret = null;
                    }
                }
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
            return null;
        }

        return nvmret;
    }

    /// <summary>
    /// Depth-first search for a region item whose extent, taken on the current snapshot, equals the
    /// collapsible's span exactly. The first match in tree order wins.
    /// </summary>
    private CodeMapItem OutlinedRegion(ITrackingSpan itemExtentSpan, System.Collections.IEnumerable childList)
    {
        if (childList == null) return null;

        ITextSnapshot snap = methodTracker.GetTextBuffer().CurrentSnapshot;
        SnapshotSpan span = itemExtentSpan.GetSpan(snap);
        foreach (CodeMapItem nvm in childList)
        {
            if (nvm.IsRegion)
                if (nvm.RegionExtent.GetSpan(snap).Equals(span))
                    return nvm;

            // Recurses into items that report children, and also into region items even when
            // HasChildren is false.
            if (nvm.HasChildren || nvm.IsRegion)
            {
                CodeMapItem subRet = OutlinedRegion(itemExtentSpan, nvm.Items);
                if (subRet != null) return subRet;
            }
        }

        return null;
    }


    public void ExpandItem(CodeMapItem nvm)
    {

        try
        {
            // Only class-type and region items get an editor collapsible looked up; any other item
            // is ignored.
            if (nvm.IsClassType || nvm.IsRegion)
            {
                var regionCollapsible = FindCollapsibleForItem(nvm);
                if (regionCollapsible != null)
                {
                    // Set before the call so the RegionsExpanded raised by it is skipped; it is
                    // cleared again if the call fails and no event fires.
                    isExpanding = true;
                    try
                    {
                        CurrentOutliningManager.Expand(regionCollapsible as ICollapsed);
                    }
                    catch { isExpanding = false; }
                }
            }

        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }


    public void CollapseItem(CodeMapItem nvm)
    {

        try
        {
            ITextSnapshot snap = methodTracker.GetTextBuffer().CurrentSnapshot;
            if (nvm.IsClassType)
            {
                // A class whose body starts and ends on the same line, such as "class A { }", has
                // nothing to fold and is skipped.
                if (nvm.CodeElement.GetBodyTrackingSpan().GetStartPoint(snap).GetContainingLine().LineNumber == nvm.CodeElement.GetBodyTrackingSpan().GetEndPoint(snap).GetContainingLine().LineNumber)
                    return;
            }

            if (nvm.IsClassType || nvm.IsRegion)
            {
                var regionCollapsible = FindCollapsibleForItem(nvm);
                if (regionCollapsible != null)
                {
                    // Set before the call so the RegionsCollapsed event it raises is skipped.
                    // TryCollapse returning null means nothing collapsed and no event follows, so
                    // the flag is cleared.
                    isCollapsing = true;
                    try
                    {
                        if (CurrentOutliningManager.TryCollapse(regionCollapsible) == null)
                            isCollapsing = false;
                    }
                    catch { }
                }
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }
    /// <summary>
    /// Expands the editor region whose extent equals the end tracking span of the marker at the
    /// given position. It does nothing if there is no marker or no exactly matching region. No skip
    /// flag is set here, so the RegionsExpanded handler also syncs the tree.
    /// </summary>
    public void ExpandItemAtPosition(int positionIndex)
    {
        TrackedSpanNode pospart = methodTracker.GetMarkerAtPosition(positionIndex);
        if (pospart == null) return;

        ICollapsible regionCollapsible = FindCollapsibleForCodeElement(pospart.GetEndTrackingSpan());
        if (regionCollapsible == null) return;

        try
        {
            CurrentOutliningManager.Expand(regionCollapsible as ICollapsed);
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }




    /// <summary>
    /// Finds the old ICollapsible via Initial ITrackingSpan.
    /// </summary>
    private ICollapsible FindCollapsibleForCodeElement(ITrackingSpan regionExtent)
    {
        ICollapsible cpsret = null;

        var regions = GetAllCollapsibleRegions();
        if (regions == null) return null;

        var snap = methodTracker.GetTextBuffer().CurrentSnapshot;
        var exSpan = regionExtent.GetSpan(snap);

        try
        {
            // Takes the first region whose span equals the target on the current snapshot. First
            // throws when none match, and the empty catch turns that into a null result.
            cpsret = (from r in regions
                      where r.Extent.GetSpan(snap).Equals(exSpan)
                      select r).First();
        }
        catch { }

        return cpsret;
    }

    /// <summary>
    /// Finds the old ICollapsible via the code map item.
    /// </summary>
    public ICollapsible FindCollapsibleForItem(CodeMapItem nvm)
    {

        ICollapsible cpsret = null;

        // 1) If this is a Region, our job is easy!
        if (nvm.IsRegion)
        {
            // For a region item, an exact match of its region extent is enough.
            return FindCollapsibleForCodeElement(nvm.RegionExtent);
        }

        // 2) Otherwise we got some job to do...
        var regions = GetAllCollapsibleRegions();
        if (regions == null) return null;

        var span = nvm.CodeElement.GetElementSpan();

        ITextSnapshot snap = methodTracker.GetTextBuffer().CurrentSnapshot;
        Func<ICollapsible, bool> expr = (r =>
            r.Extent.GetStartPoint(snap).GetContainingLine().LineNumber == snap.GetLineNumberFromPosition(span.Start)
                    && r.Extent.GetEndPoint(snap).GetContainingLine().LineNumber <= snap.GetLineNumberFromPosition(span.End));

        try
        {
            cpsret = (from r in regions where expr(r) select r).First();
        }
        catch { }

        return cpsret;
    }

    /// <summary>
    /// Returns every outlining region over the whole current snapshot, or null if the manager call
    /// throws; the exception is logged.
    /// </summary>
    private IEnumerable<ICollapsible> GetAllCollapsibleRegions()
    {
        IEnumerable<ICollapsible> regions = null;
        ITextSnapshot snap = methodTracker.GetTextBuffer().CurrentSnapshot;

        try
        {
            regions = CurrentOutliningManager.GetAllRegions(new SnapshotSpan(snap, 0, snap.Length));
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }

        return regions;

    }

    /// <summary>
    /// Carries the tree item whose expanded state changed.
    /// </summary>
    internal sealed class RegionEventArgs : EventArgs
    {
        private readonly CodeMapItem nvm;

        public RegionEventArgs(CodeMapItem nvm)
        {
            this.nvm = nvm;
        }
    }
}
