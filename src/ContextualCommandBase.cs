/*
 * Base for package commands whose enabled and visible states follow the host package's current
 * result set. The constructor flags choose which checks UpdateEnabledState runs. dirty ties
 * Enabled to whether results exist, and ignoreResources lets a status text stand in for missing
 * results. forceVisible hides the command when the current result slot is absent or disabled.
 * ExecuteCommand prepares the tool window before the base handler runs.
 */
using Microsoft.VisualStudio;
using System;

using System.Windows.Forms;

internal class ContextualCommandBase : OleCommandBase
{
    private bool dirty;
    private bool forceVisible;
    private bool ignoreResources;
    private SuperFindPackage menu;

    protected ContextualCommandBase(SuperFindPackage package, int commandId, bool dirty = true, bool forceVisible = false, bool ignoreResources = false)
        : base(commandId)
    {
        this.SetHost(package);
        this.dirty = dirty;
        this.forceVisible = forceVisible;
        this.ignoreResources = ignoreResources;
    }

    protected SuperFindPackage GetHost()
    {
        return this.menu;
    }

    private void SetHost(SuperFindPackage package)
    {
        this.menu = package;
    }

    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
        try
        {
            if (this.dirty)
            {
                bool noResults = (this.GetHost() == null) || (this.GetHost().GetToolWindow() == null)
                            || (this.GetHost().GetToolWindow().GetCurrentResultSet() == null)
                            || (this.GetHost().GetToolWindow().GetCurrentResultSet().Items == null)
                            || (this.GetHost().GetToolWindow().GetCurrentResultSet().Items.Count == 0);
                // With no results, an ignoreResources command stays enabled when the status text
                // at the tool window's current index is set, and also when the host, tool window
                // or status list is missing.
                if (noResults && this.ignoreResources)
                {
                    bool hasStatusText = ((this.GetHost() == null) 
                               || (this.GetHost().GetToolWindow() == null)) 
                               || (this.GetHost().StatusTexts() == null) 
                               || (this.GetHost().StatusTexts()[this.GetHost().GetToolWindow().GetCurrentIndex()] != null);
                    this.Enabled = hasStatusText;
                }
                else
                {
                    this.Enabled = !noResults;
                }
            }
            if (this.forceVisible)
            {
                // The command is hidden when any link from the host to the current result slot is
                // missing, or when that slot's Scope2() is CodeElementState.Disabled.
                bool visible = ((this.GetHost() == null) || (this.GetHost().ResultSlots() == null))
                           || ((this.GetHost().GetToolWindow() == null) 
                           || (this.GetHost().ResultSlots()[this.GetHost().GetToolWindow().GetCurrentIndex()] == null))
                           || (this.GetHost().ResultSlots()[this.GetHost().GetToolWindow().GetCurrentIndex()].Scope2() == CodeElementState.Disabled);
                this.Visible = !visible;
            }
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        try
        {
            // A failed initialization is logged, and the base handler below still runs.
            this.GetHost().InitializeToolWindow();
        }
        catch (Exception exception)
        {
            DebugLog.LogException(exception);
        }
        base.ExecuteCommand(e);
    }
}
