/*
 * Base for menu commands under ViewGuids.FirstGuid. Static handlers route a click and a status
 * query back to the sending instance, so subclasses override ExecuteCommand and
 * UpdateEnabledState.
 */
using System;
using System.Windows.Forms;

internal abstract class OleCommandBase : Microsoft.VisualStudio.Shell.OleMenuCommand
{
    protected OleCommandBase(int cmdID)
        : base(new EventHandler(OnClick), new System.ComponentModel.Design.CommandID(ViewGuids.FirstGuid, cmdID))
    {
        this.BeforeQueryStatus += new EventHandler(OnBeforeQueryStatus);
    }
    /// <summary>
    /// Static because the handler has to be passed to the base constructor, where instance members
    /// cannot be referenced.
    /// </summary>
    private static void OnBeforeQueryStatus(object sender, EventArgs e)
    {
        var bqs = sender as OleCommandBase;
        if (bqs != null)
            bqs.UpdateEnabledState();
    }
    private static void OnClick(object sender, EventArgs e)
    {
        var command = sender as OleCommandBase;
        if (command != null)
            command.ExecuteCommand(e);
    }
    protected virtual void UpdateEnabledState()
    {
        // By default a command is always enabled.
        Enabled = true;
    }
    protected virtual void ExecuteCommand(EventArgs e)
    {
    }
}
