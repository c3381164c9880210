/// <summary>
/// Passes its package and two fixed numbers to TabMenuItem; adds nothing.
/// </summary>
internal sealed class FindTab4Command : TabMenuItem
{
    public FindTab4Command(SuperFindPackage package) : base(package, 12820, 4)
    {
    }
}
