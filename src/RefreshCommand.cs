using System;

/// <summary>
/// Command that reruns the current search forward.
/// </summary>
internal sealed class RefreshCommand : ContextualCommandBase
{
    public RefreshCommand(SuperFindPackage package) : base(package, 12834, true, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        // The base handling runs before the search is rerun.
        base.ExecuteCommand(e);
        try
        {
            GetHost().SearchSession().RunSearch(SearchDirection.Forward, true);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
