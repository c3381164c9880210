/*
 * A toggle command that switches whether context is shown in find results. Each execution flips
 * the checked state, saves it to the settings, and applies it to the current result slot and to
 * every child item of the current result set. When the command refreshes, it reads its checked
 * state back from the current slot, or from the saved setting if no slot can be reached.
 */
#region Imports...

using System;
using App.CodeMap;

#endregion

#region ShowContextMenuItem...

internal sealed class ShowContextMenuItem : ContextualCommandBase
{
  #region Constructors/Destructors...

  public ShowContextMenuItem(SuperFindPackage package)
    : base(package, 12808, false, false, false)
  {
  }

  #endregion

  #region ContextualCommandBase Overrides...

  protected override void ExecuteCommand(EventArgs e)
  {
    base.ExecuteCommand(e);

    try
    {
      // The flipped state is saved before it is applied, so the setting persists even if updating
      // the results throws.
      this.Checked = !this.Checked;
      SyvoRix.CodeSMART.Features.ProFind.Settings.Default.PF_ShowContext = this.Checked;
      SyvoRix.CodeSMART.Features.ProFind.Settings.Default.Save();

      this.GetHost().ResultSlots()[this.GetHost().GetToolWindow().GetCurrentIndex()].ShowContext2(this.Checked);

      foreach (ReplaceModeItem cntList in this.GetHost().GetToolWindow().GetCurrentResultSet().Items)
      {
        foreach (SearchResultItem2 child in cntList.Items)
        {
          // Each child gets the new flag and then recomputes its context flags. Once all children
          // of a list are updated, LinkAdjacentResults runs on that list.
          child.ShowContext = this.Checked;
          child.UpdateContextFlags();
        }

        cntList.LinkAdjacentResults();
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  protected override void UpdateEnabledState()
  {
    base.UpdateEnabledState();

    try
    {
      // When the host, its slots or its tool window is missing, the saved setting is used instead
      // of a slot's state.
      if ((this.GetHost() == null) || (this.GetHost().ResultSlots() == null) || (this.GetHost().GetToolWindow() == null))
      {
        this.Checked = SyvoRix.CodeSMART.Features.ProFind.Settings.Default.PF_ShowContext;
      }
      else
      {
        this.Checked = this.GetHost().ResultSlots()[this.GetHost().GetToolWindow().GetCurrentIndex()].ShowContext2();
      }
    }
    catch (Exception e)
    {
      DebugLog.LogException(e);
    }
  }

  #endregion
}

#endregion
