using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

/// <summary>
/// This class defines the toolbar combo box for the column inclusions.
/// </summary>
internal sealed class CommandInclusionsCombobox : ContextualCommandBase {
   public CommandInclusionsCombobox(SuperFindPackage parentToolWin) : base(parentToolWin, 12810, true, true, false) {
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

            // when vOut is non-NULL, the IDE is requesting the current value for the combo
            if (vOut != IntPtr.Zero && inParam != null) {
               DebugLog.LogMessage("Illegal parameters in CommandInclusionsCombobox.OnExecute");
            } else if (vOut != IntPtr.Zero) {
               // The selected column's inclusion is written into vOut as a native VARIANT.
               Marshal.GetNativeVariantForObject(this.GetHost().ResultsModel().InclusionFilters[this.GetHost().GetToolWindow().GetCurrentIndex()], vOut);
            } else if (inParam != null) {
               // new value was selected or typed in

               string newChoice = inParam.ToString();

               // Stores the choice as the inclusion for the selected column, then refreshes the
               // items source and rebuilds the tree.
               this.GetHost().ResultsModel().ApplyFilter(this.GetHost().ResultsModel().ExclusionFilters[this.GetHost().GetToolWindow().GetCurrentIndex()], newChoice);
               PackageServices.RefreshCommands();
               this.GetHost().GetToolWindow().GetCurrentResultSet().Items.Refresh();
            }
         }
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
}
