/*
 * Base for the menu commands that each select one result set tab in the find tool window by
 * zero-based index. The update step sets visibility, check mark and caption from the tool window
 * state. Executing switches the active tab, restarts result counting and refreshes command states.
 */
using System;

internal class TabMenuItem : ContextualCommandBase
{
    private int tabIndex;

    public TabMenuItem(SuperFindPackage package, int commandId, int tabIndex)
        : base(package, commandId, false, false, false)
    {
        this.tabIndex = tabIndex;
    }

    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
        try
        {
            if (GetHost() == null || GetHost().GetToolWindow() == null)
            {
                // With no host or tool window, only the item for the first tab is shown, and it is
                // checked as the active one.
                if (this.tabIndex == 0)
                {
                    this.Visible = true;
                    this.Checked = true;
                }
                else
                {
                    this.Visible = false;
                }
            }
            else
            {
                if (this.tabIndex < GetHost().GetToolWindow().GetMaxResultSetCount())
                {
                    this.Checked = GetHost().GetToolWindow().GetCurrentIndex() == this.tabIndex;
                    // Example: with a selected index of 3, the items for tabs 0 to 2 are shown.
                    // Tab 0 is shown regardless of the selected index.
                    this.Visible = (this.tabIndex == 0) || GetHost().GetToolWindow().GetSelectedIndex() > this.tabIndex;
                    // A missing status text gives a one-based caption; for example, tab index 4
                    // reads " Set 5".
                    this.Text = GetHost().StatusTexts()[this.tabIndex] ?? string.Format(" Set {0}", this.tabIndex + 1);
                }
                else
                {
                    this.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }

    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            // Selecting the tab that is already current does nothing, so counting is not restarted
            // needlessly.
            if (this.GetHost().GetToolWindow().GetCurrentIndex() != this.tabIndex)
            {
                this.GetHost().GetToolWindow().SetActiveTab(this.tabIndex);
                this.GetHost().GetToolWindow().StartCountingResults();
                PackageServices.RefreshCommands();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }

    }
}
