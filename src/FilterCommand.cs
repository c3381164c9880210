using System;
using App.CodeMap;

/// <summary>
/// Command 12546 expands every item of the Code Flow Explorer tree, the counterpart of
/// CollapsibleTreeView (12547, collapse all).
/// </summary>
internal sealed class FilterCommand : OwnedStateControl
{
    public FilterCommand(CodeFlowExplorerMenu menu)
        : base(menu, 12546, true)
    {
    }

    /// <summary>
    /// Walks the flat item list, so nested blocks open as well; a missing owner or list means nothing
    /// happens.
    /// </summary>
    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            if (this.Owner() == null || this.Owner().GetItemList() == null)
                return;
            foreach (CodeBlockItem current in this.Owner().GetItemList())
                current.IsExpanded = true;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
