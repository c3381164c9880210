/// <summary>
/// Registers command 12819 as a tab menu item with tab index 3.
/// </summary>
sealed class FindTab3Command : TabMenuItem
{
    public FindTab3Command(SuperFindPackage package) : base(package, 12819, 3)
    {
    }
}
