/*
 * Command that collapses all code blocks of its owner: after the base handling it sets IsExpanded
 * to false on each item, returns early when the owner or its item list is null, and logs
 * exceptions.
 */
using System;
using App.CodeMap;

internal sealed class CollapsibleTreeView : OwnedStateControl
{
    // Methods
    public CollapsibleTreeView(CodeFlowExplorerMenu menu)
        : base(menu, 12547, true)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            if (this.Owner() == null || this.Owner().GetItems() == null)
                return;
            foreach (CodeBlockItem current in this.Owner().GetItems())
                current.IsExpanded = false;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
