/// <summary>
/// Tab menu item for command 12818: selects the result tab with zero-based index 2.
/// </summary>
internal sealed class ThemePane : TabMenuItem
{
    public ThemePane(SuperFindPackage package)
        : base(package, 12818, 2)
    {
    }
}
