/*
 * A contextual command that, after the base execution, asks the host's search session to select
 * the edge match searching forward, and logs any failure.
 */
#region Using Directives

using System;

#endregion

internal sealed class ShowPaneCommand : ContextualCommandBase
{
  public ShowPaneCommand(SuperFindPackage package)
    : base(package, 12833, true, false, false)
  {
  }

  #region Methods.

  protected override void ExecuteCommand(EventArgs e)
  {
    base.ExecuteCommand(e);

    try
    {
      this.GetHost().SearchSession().SelectEdgeMatch(SearchDirection.Forward, true);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  #endregion
}
