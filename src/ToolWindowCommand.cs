#region sealed class ToolWindowCommand : TabMenuItem
/// <summary>
/// Tab menu item for command 12824; the 8 is passed to the base.
/// </summary>
internal sealed class ToolWindowCommand : TabMenuItem
{
    ///////////////////////////////////////////////////////////////////////
    public ToolWindowCommand(SuperFindPackage package) : base(package, 12824, 8)
    {
    }
}
#endregion
