using Microsoft.VisualStudio.Shell;
using System;

/// <summary>
/// Menu command that excludes the selected result from the result list.
/// </summary>
internal sealed class ExcludeFromResultsCommand : ContextualCommandBase
{
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="host">Package.</param>
    public ExcludeFromResultsCommand(SuperFindPackage host) : base(host, 12855, true, true, false)
    { }

    /// <summary>
    /// Execute.
    /// </summary>
    /// <param name="e"></param>
    protected override void ExecuteCommand(EventArgs e)
    {
        // The document key of the tool window selects which result set gets its exclusion flag, so
        // the refresh can rebuild that set without the item.
        base.ExecuteCommand(e);
        try
        {
            // Exclude the selected result.
            GetHost().GetHelper().GetSecondValue().IsFilteredOutIndividually = true;
            GetHost().ResultsModel().FilterActive[GetHost().GetToolWindow().GetCurrentIndex()] = true;
            // Rebuild the results.
            PackageServices.RefreshCommands();
            // Update the display.
            GetHost().GetPrimaryData().RefreshActiveDocument();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
