/*
 * Adds no behaviour of its own; it only hands the package, 12824 and 8 to TabMenuItem.
 */
#region sealed class FindTab8Command : TabMenuItem
internal sealed class FindTab8Command : TabMenuItem
{
    ///////////////////////////////////////////////////////////////////////
    public FindTab8Command(SuperFindPackage package) : base(package, 12824, 8)
    {
    }
}
#endregion
