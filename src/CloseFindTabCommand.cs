/*
 * Context command that closes find result tabs: it is visible only when the tool window's selected
 * index is above 1. Running it clears the results, status text and, for the displayed tab, the
 * markers of the tab below the selected index, or with Alt held of every tab from there down to
 * index 1, and then moves the selection and active tab back.
 */
using System;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;

internal sealed class CloseFindTabCommand : ContextualCommandBase
{
    public CloseFindTabCommand(SuperFindPackage package) : base(package, 12827, false, false, false)
    { }

    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();

        try
        {
            // With no host or tool window the command is hidden; an exception leaves Visible as it
            // was.
            if (GetHost() == null || GetHost().GetToolWindow() == null)
            {
                this.Visible = false;
            }
            else
            {
                this.Visible = GetHost().GetToolWindow().GetSelectedIndex() > 1;
            }
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        Action<int> clearTab = new Action<int>(ClearTab);

        try
        {
            if (ModifierKeys2.IsAltDown())
            {
                // Alt clears indices from selected - 1 down to 1, never 0; for example, selected 4
                // clears 3, 2 and 1, then selects 1 and, unless tab 1 is current, activates tab 0
                // and restarts counting.
                for (int index = GetHost().GetToolWindow().GetSelectedIndex() - 1; index > 0; index--)
                {
                    clearTab(index);
                }
                GetHost().GetToolWindow().SetSelectedIndex(1);
                if (GetHost().GetToolWindow().GetCurrentIndex() != 1)
                {
                    GetHost().GetToolWindow().SetActiveTab(0);
                    GetHost().GetToolWindow().StartCountingResults();
                }
            }
            else
            {
                // For example, selected 3 clears tab 2 and moves the selection to 2; if tab 2 is
                // then current, tab 1 is activated and counting restarts.
                clearTab(GetHost().GetToolWindow().GetSelectedIndex() - 1);
                ToolWindow toolWindow = GetHost().GetToolWindow();
                int count = toolWindow.GetSelectedIndex();
                toolWindow.SetSelectedIndex(count - 1);
                if (GetHost().GetToolWindow().GetCurrentIndex() == GetHost().GetToolWindow().GetSelectedIndex())
                {
                    GetHost().GetToolWindow().SetActiveTab(GetHost().GetToolWindow().GetSelectedIndex() - 1);
                    GetHost().GetToolWindow().StartCountingResults();
                }
            }
            PackageServices.RefreshCommands();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void ClearTab(int index)
    {
        GetHost().ResultCollections()[index].Clear();
        if (GetHost().GetToolWindow().GetCurrentIndex() == index)
        {
            GetHost().GetSecondaryData().ClearMarkers();
        }
        GetHost().StatusTexts()[index] = null;
    }
}
