using System;

internal sealed class ToggleCommentCommand : ContextualCommandBase
{
   public ToggleCommentCommand(SuperFindPackage package) : base(package, 12806, true, false, false)
   {
   }

   /// <summary>
   /// Enabled when the current entry has a pending state, or when either its trimmed value or its
   /// original value is non-empty.
   /// </summary>
   protected override void UpdateEnabledState()
   {
      base.UpdateEnabledState();
      try
      {
         if (GetHost() != null && GetHost().GetToolWindow() != null && GetHost().ResultsModel() != null)
         {
            int index = GetHost().GetToolWindow().GetCurrentIndex();
            var model = GetHost().ResultsModel();
            if (model.GetPendingStates()[index])
            {
               Enabled = true;
            }
            else if (model.GetValues() != null && model.GetValues()[index] != null && model.GetOriginalValues()[index] != null)
            {
               Enabled = model.GetValues()[index].Trim().Length > 0 || model.GetOriginalValues()[index].Length > 0;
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
         // Toggling changes results, so all views and the primary data are refreshed afterwards.
         GetHost().ResultsModel().ToggleCurrent();
         PackageServices.RefreshCommands();
         GetHost().GetPrimaryData().Refresh();
      }
      catch (Exception ex)
      {
         DebugLog.LogException(ex);
      }
   }
}
