/*
 * Command that filters the results down to those in the category of the helper's first selected
 * node. Its state update hides it when that node's text equals its category, and otherwise labels
 * it with the category. Running it applies the filter, refreshes command states and redraws the
 * active document.
 */
using System;

using Microsoft.VisualStudio;

/// <summary>
/// Functionality for option to include only matches found in the selected node
/// </summary>
internal sealed class IncludeMatchesOnlyCommand : ContextualCommandBase
{
    public IncludeMatchesOnlyCommand(SuperFindPackage package)
        : base(package, 12856, true, true, false)
    {
    }

    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
        try
        {
            // Visible comes from the base class here, which hides the command when the current
            // result slot is missing or disabled.
            if (this.Visible)
            {
                TreeNodeItem node = this.GetHost().GetHelper().GetFirstValue();
                this.Visible = !node.Text.Equals(node.Category());
                if (this.Visible)
                {
                    this.Text = string.Format("Include Only Matches Found In {0}", (node == null) ? "This Whole Word" : string.Format("'{0}'", node.Category()));
                }
            }
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            TreeNodeItem node = this.GetHost().GetHelper().GetFirstValue();
            this.GetHost().ResultsModel().ApplyFilter(string.Empty, node.Category());
            PackageServices.RefreshCommands();
            this.GetHost().GetPrimaryData().RefreshActiveDocument();
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
    }
}
