/*
 * Runs the base command handling first, then shows the host's tool window frame when both the host
 * and its pane exist; any exception is logged rather than leaving the command.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

internal sealed class ShowFindResultsCommand : ContextualCommandBase
{
  #region Construction

  public ShowFindResultsCommand(SuperFindPackage package)
    : base(package, 12832, false, false, false)
  {
  }

  #endregion
  #region Methods

  protected override void ExecuteCommand(EventArgs e)
  {
    base.ExecuteCommand(e);
    try
    {
      if (GetHost() != null && GetHost().GetToolWindowPane() != null)
      {
        var frame = GetHost().GetToolWindowPane().Frame as IVsWindowFrame;
        frame?.Show();
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  #endregion
}
