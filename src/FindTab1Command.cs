/// <summary>
/// Passes its package and two fixed constants to the TabMenuItem base constructor.
/// </summary>
internal sealed class FindTab1Command : TabMenuItem
{
    public FindTab1Command(SuperFindPackage package)
       : base(package, 12817, 1)
    {
    }
}
