/*
 * Command 13088 of the strings-review pane runs the base execution, which initializes the tool
 * window, and then selects the next edge match. It is enabled only while the current result set
 * has items.
 */
using System;

   internal sealed class ViewToggleCommand : ContextCommand
   {
      public ViewToggleCommand(StringsReviewPane pane) : base(pane, 13088, true, false)
      {
      }

      protected override void ExecuteCommand(EventArgs e)
      {
         base.ExecuteCommand(e);
         try
         {
            GetContext().GetController().SelectEdgeMatch(SearchDirection.Next, true);
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }
   }
