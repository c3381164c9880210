/*
 * Command 12806 clears the results filter and then refreshes the commands and the active document.
 * It is enabled for the current tab when that tab's filter is active, or when its filter texts are
 * non-empty.
 */
using System;

internal sealed class ToggleCommentCommand : ContextualCommandBase
{
   public ToggleCommentCommand(SuperFindPackage package) : base(package, 12806, true, false, false)
   {
   }

   protected override void UpdateEnabledState()
   {
      base.UpdateEnabledState();
      try
      {
         if (GetHost() != null && GetHost().GetToolWindow() != null && GetHost().ResultsModel() != null)
         {
            int index = GetHost().GetToolWindow().GetCurrentIndex();
            var model = GetHost().ResultsModel();
            // FilterActive, ExclusionFilters and InclusionFilters are all indexed by the tab index
            // from the tool window.
            if (model.FilterActive[index])
            {
               Enabled = true;
            }
            else if (model.ExclusionFilters != null && model.ExclusionFilters[index] != null && model.InclusionFilters[index] != null)
            {
               // Only the exclusion text is trimmed, so an exclusion of "  " with an empty
               // inclusion disables the command, while an inclusion of " " enables it; if no
               // branch applies, Enabled keeps the base value.
               Enabled = model.ExclusionFilters[index].Trim().Length > 0 || model.InclusionFilters[index].Length > 0;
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
      // The base execution runs before the filter is cleared.
      base.ExecuteCommand(e);
      try
      {
         // Switching the filter off shows every result again, so the commands and the editor markers
         // are refreshed afterwards.
         GetHost().ResultsModel().ClearFilter();
         PackageServices.RefreshCommands();
         GetHost().GetPrimaryData().RefreshActiveDocument();
      }
      catch (Exception ex)
      {
         DebugLog.LogException(ex);
      }
   }
}
