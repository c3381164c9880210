/*
 * Base for commands of a strings-review pane. When built with conditionDependingOnSelection, the
 * command is enabled only if the pane's tool window has a current result set with at least one
 * item. Executing first initializes the pane's tool window and then runs the base execution.
 */
using System;

   internal class ContextCommand : OleCommandBase
   {
      readonly bool _conditionDependingOnSelection;
      readonly bool _status;
      StringsReviewPane _manager;
      protected StringsReviewPane GetContext() { return _manager; }

      protected ContextCommand(StringsReviewPane pane, int menuId, bool conditionDependingOnSelection = true, bool status = false) : base(menuId)
      {
         SetContext(pane);
         _conditionDependingOnSelection = conditionDependingOnSelection;
         _status = status;
      }

      private void SetContext(StringsReviewPane value)
      {
         _manager = value;
      }

      protected override void UpdateEnabledState()
      {
         base.UpdateEnabledState();
         try
         {
            if (_conditionDependingOnSelection)
            {
               // Any null link in the chain, or an empty item list, disables the command; when the
               // flag is false, Enabled stays as the base set it.
               bool check = GetContext() == null || GetContext().GetToolWindow() == null || GetContext().GetToolWindow().GetCurrentResultSet() == null || GetContext().GetToolWindow().GetCurrentResultSet().Items == null || GetContext().GetToolWindow().GetCurrentResultSet().Items.Count == 0;
               Enabled = !check;
            }
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      protected override void ExecuteCommand(EventArgs e)
      {
         try
         {
            // A failure here is logged, and the base execution still runs.
            GetContext().InitializeToolWindow();
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
         base.ExecuteCommand(e);
      }
   }
