/*
 * Base for moving the selection between result items in a tool window. Execute takes the
 * controller's selected item, asks ResolveTarget for the item to move to, and passes it to
 * OnExecuted with keepSelection false. Any exception is logged instead of thrown. The base
 * ResolveTarget returns null and OnExecuted does nothing, so subclasses supply both.
 */
using System;
using System.Collections.ObjectModel;

using SyvoRix.CodeSMART.Helpers.UI;

internal class NavigationBase<TSolution, TDOC, TCIF, TToolWindow, TToolPane, TModel3, TData, TCIG>
    where TSolution : ToolWindowHostBase<TDOC, TCIF, TToolWindow, TToolPane, TModel3, TData, TCIG>
    where TDOC : FilterItem<TDOC, TCIF>
    where TCIF : SearchResultBase
    where TToolWindow : ToolWindowBase
    where TToolPane : Microsoft.VisualStudio.Shell.ToolWindowPane
    where TModel3 : new()
    where TCIG : new()
{
    TSolution _Solution;
    public NavigationBase(TSolution solution)
    {
        _Solution = solution;
    }

    protected TSolution GetController()
    {
        return _Solution;
    }
    protected void SetController(TSolution solution)
    {
        _Solution = solution;
    }

    internal void Execute(SearchDirection direction)
    {
        try
        {
            TDOC targetItem = ResolveTarget(GetController().GetSelectedItem(), direction);
            OnExecuted(targetItem, false);
        }
        catch (Exception excCmn)
        {
            DebugLog.LogException(excCmn);
        }
    }

    protected virtual void OnExecuted(TDOC targetItem, bool keepSelection)
    {
    }

    protected virtual TDOC ResolveTarget(TDOC referenceItem, SearchDirection direction)
    {
        return null;
    }

    /// <summary>
    /// Moves index by one, up for Forward and down for any other direction, and returns the value
    /// it had before the move.
    /// </summary>
    protected int Step(ref int index, SearchDirection direction)
    {
        if (direction != SearchDirection.Forward)
            return index--;

        return index++;
    }

    /// <summary>
    /// Returns the neighbour in the given direction, or null when the item is not in the list or is
    /// already at that end. For example, with three items, index 2 going forward gives null, and
    /// index 1 going backward gives items[0].
    /// </summary>
    protected T GetAdjacentItem<T>(T item, SearchDirection direction, ObservableCollection<T> items) where T : ResultItemBase
    {
        int index = items.IndexOf(item);
        if (index == -1)
            return default(T);

        bool isForward = direction == SearchDirection.Forward;
        bool isAtEdge = isForward ? index == items.Count - 1 : index == 0;
        if (isAtEdge)
            return default(T);

        return items[isForward ? index + 1 : index - 1];
    }
}
