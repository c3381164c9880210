using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

/// <summary>
/// This class defines the toolbar combo box for the exclusions (command 12800; its list of recent
/// exclusions is command 12801). Its text is the current result set's exclusion filter.
/// </summary>
internal sealed class CommandExclusionsComboCommand : ContextualCommandBase {
   public CommandExclusionsComboCommand(SuperFindPackage parentToolWin) : base(parentToolWin, 12800, true, true, false) {
   }
   protected override void ExecuteCommand(EventArgs e) {
      base.ExecuteCommand(e);
      try {
         // A non-zero OutValue means the IDE is asking for the current text. A non-null InValue
         // carries the user's choice. Both at once is invalid and is only logged.
         OleMenuCmdEventArgs eventArgs = e as OleMenuCmdEventArgs;
         if (eventArgs != null) {
            object inParam = eventArgs.InValue;
            IntPtr vOut = eventArgs.OutValue;
            int resultSet = this.GetHost().GetToolWindow().GetCurrentIndex();

            if (vOut != IntPtr.Zero && inParam != null) {
               DebugLog.LogMessage("Illegal parameters in CommandExclusionsComboCommand.OnExecute");
            } else if (vOut != IntPtr.Zero) {
               Marshal.GetNativeVariantForObject(this.GetHost().ResultsModel().ExclusionFilters[resultSet], vOut);
            } else if (inParam != null) {
               // The new exclusion is applied together with the set's current inclusion.
               this.GetHost().ResultsModel().ApplyFilter(inParam.ToString(), this.GetHost().ResultsModel().InclusionFilters[resultSet]);
               PackageServices.RefreshCommands();
            }
         }
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
}
