/*
 * Menu item bound to command 12816, passing tab index 0 to TabMenuItem.
 */
#pragma warning disable 1591

internal sealed class FindTab0Command : TabMenuItem
{
    public FindTab0Command(SuperFindPackage package)
        : base(package, 12816, 0)
    {
    }
}
