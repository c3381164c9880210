/// <summary>
/// Tab menu item for command 12818: selects the result tab with zero-based index 2.
/// </summary>
internal sealed class FindTab2Command : TabMenuItem
{
    public FindTab2Command(SuperFindPackage package)
        : base(package, 12818, 2)
    {
    }
}
