internal sealed class ToolOptionsPage : TabMenuItem
{
    /// <summary>
    /// The numeric arguments are passed straight to the base menu item.
    /// </summary>
    public ToolOptionsPage(SuperFindPackage package)
        : base(package, 12822, 6)
    {
    }
}
