internal sealed class ToolWindowPane4 : TabMenuItem
{
    /// <summary>
    /// Only passes fixed values to TabMenuItem; all behaviour comes from the base class.
    /// </summary>
    public ToolWindowPane4(SuperFindPackage package) : base(package, 12820, 4)
    {
    }
}
