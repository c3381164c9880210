using System;

/// <summary>
/// Command 12834: goes to the previous match and opens it (12833 goes to the next one).
/// </summary>
internal sealed class RefreshCommand : ContextualCommandBase
{
    public RefreshCommand(SuperFindPackage package) : base(package, 12834, true, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        // The base handling runs before the selection moves.
        base.ExecuteCommand(e);
        try
        {
            GetHost().SearchSession().SelectEdgeMatch(SearchDirection.Backward, true);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
