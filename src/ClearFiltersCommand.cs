/*
 * Handles a pane command that empties the context's results, clears every marker in its secondary
 * data, deselects the current item and refreshes command states, logging any failure instead of
 * throwing.
 */
using Microsoft.VisualStudio;

internal sealed class ClearFiltersCommand : ContextCommand
{
    public ClearFiltersCommand(StringsReviewPane pane)
        : base(pane, 13059, true, false)
    {
    }

    protected override void ExecuteCommand(System.EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            GetContext().GetResults().Clear();
            this.GetContext().GetSecondaryData().ClearAllMarkers();
            this.GetContext().SelectItem(null);
            PackageServices.RefreshCommands();
        }
        catch (System.Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

}
