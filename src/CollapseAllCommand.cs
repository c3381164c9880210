/*
 * Collapses every result header in the context's results by clearing IsExpanded; if an exception
 * is thrown it is logged, and the headers not yet reached stay expanded.
 */
using App.CodeMap;

internal sealed class CollapseAllCommand : ContextCommand {
   public CollapseAllCommand(StringsReviewPane parentToolWin) : base(parentToolWin, 13061, true, false) {
   }
   protected override void ExecuteCommand(System.EventArgs e) {
      base.ExecuteCommand(e);
      try {
         foreach (ResultHeader parent in this.GetContext().GetResults()) {
            parent.IsExpanded = false;
         }
      } catch (System.Exception ex) {
         DebugLog.LogException(ex);
      }
   }
}
