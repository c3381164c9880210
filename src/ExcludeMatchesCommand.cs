/*
 * Toolbar command that adds the selected item's category to the exclusion filter of the current
 * result set. UpdateEnabledState relabels the command while it is visible. ExecuteCommand appends
 * the category, reapplies both filters, refreshes command states and redraws the current result
 * list.
 */
using System;

/// <summary>
/// This class defines the toolbar command that excludes all matches found in the selected item.
/// </summary>
internal sealed class ExcludeMatchesCommand : ContextualCommandBase {
   public ExcludeMatchesCommand(SuperFindPackage parentToolWin) : base(parentToolWin, 12851, true, true, false) {
   }
   protected override void UpdateEnabledState() {
      base.UpdateEnabledState();
      try {
         if (this.Visible) {
            TreeNodeItem dataProfile = this.GetHost().GetHelper().GetFirstValue();
            // With no selected item, the label names the whole word; otherwise it quotes the
            // item's category.
            this.Text = String.Format("Exclude All Matches Found In {0}", dataProfile == null ? "This Whole Word" : String.Format("'{0}'", dataProfile.Category()));
         }
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
   protected override void ExecuteCommand(EventArgs e) {
      base.ExecuteCommand(e);
      try {

         string searchText = this.GetHost().GetHelper().GetFirstValue().Category();
         string combinedValue = string.Empty;
         string combText = this.GetHost().ResultsModel().ExclusionFilters[this.GetHost().GetToolWindow().GetCurrentIndex()];
         // Exclusion terms are space-separated: filter "foo" plus category "bar" gives "foo bar",
         // and a null or empty filter gives just "bar". The inclusion filter is passed through
         // unchanged.
         if (combText != null && combText.Length > 0) {
            combinedValue = String.Format("{0} {1}", combText, searchText);
         } else {
            combinedValue = searchText;
         }
         this.GetHost().ResultsModel().ApplyFilter(combinedValue, this.GetHost().ResultsModel().InclusionFilters[this.GetHost().GetToolWindow().GetCurrentIndex()]);
         PackageServices.RefreshCommands();
         this.GetHost().GetToolWindow().GetCurrentResultSet().Items.Refresh();
      } catch (Exception ex) {
          DebugLog.LogException(ex);
      }
   }
}
