/*
 * A context command that moves the search session to the previous match within the category of the
 * first item the host's helper returns. UpdateEnabledState hides the command when that item's text
 * equals its category, and otherwise titles it with the category in quotes. ExecuteCommand selects
 * that item and asks SelectEdgeMatch to search backward within the same category. Any exception in
 * either step is logged rather than thrown.
 */
using System;

#region sealed class GoToPreviousMatchCommand : ContextualCommandBase
internal sealed class GoToPreviousMatchCommand : ContextualCommandBase
{
    ///////////////////////////////////////////////////////////////////////
    public GoToPreviousMatchCommand(SuperFindPackage package) :
        base(package, 12865, true, true, false)
    {
    }

    ///////////////////////////////////////////////////////////////////////
    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
        try
        {
            // Visible holds whatever the base update just decided, so this only narrows a command
            // that is already shown.
            if (Visible)
            {
                TreeNodeItem selectedItem = GetHost().GetHelper().GetFirstValue();

                Visible = !selectedItem.Text.Equals(selectedItem.Category());

                if (Visible)
                {
                    Text = (String.Format("Go To Previous Match Found In {0}",
                        selectedItem == null ? "This Whole Word" :
                        (String.Format("'{0}'", selectedItem.Category()))));
                }
            }
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            GetHost().SelectItem(GetHost().GetHelper().GetFirstValue());
            GetHost().SearchSession().SelectEdgeMatch(SearchDirection.Backward, false, GetHost().GetHelper().GetFirstValue().Category());
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }
}
#endregion
