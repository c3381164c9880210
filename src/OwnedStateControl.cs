/*
 * Menu command base tied to a CodeFlowExplorerMenu owner: it can disable itself while the owner's
 * results tree has no items, and it initializes the owner's tool window before running the base
 * command.
 */
using System;

internal class OwnedStateControl : OleCommandBase
{
  private bool requiresItems;
  private CodeFlowExplorerMenu owner;

  protected OwnedStateControl(CodeFlowExplorerMenu owner, int commandId, bool requiresItems = true) : base(commandId)
  {
    SetOwner(owner);
    this.requiresItems = requiresItems;
  }

  protected CodeFlowExplorerMenu Owner()
  {
    return owner;
  }

  private void SetOwner(CodeFlowExplorerMenu value)
  {
    owner = value;
  }

  protected override void UpdateEnabledState()
  {
    base.UpdateEnabledState();
    try
    {
      if (requiresItems)
      {
        // Any null link in the owner, tool window or items chain counts as empty, so the command
        // is disabled.
        bool isEmpty = Owner() == null
          || Owner().GetToolWindow() == null
          || Owner().GetToolWindow().resultsTree.Items == null
          || Owner().GetToolWindow().resultsTree.Items.Count == 0;
        this.Enabled = !isEmpty;
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  protected override void ExecuteCommand(EventArgs e)
  {
    try
    {
      // If initialization throws, the error is logged and the base command still runs.
      Owner().InitializeToolWindow();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
    base.ExecuteCommand(e);
  }
}
