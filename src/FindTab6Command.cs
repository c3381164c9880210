/// <summary>
/// Passes the package, 12822 and 6 to the TabMenuItem base constructor and adds no behaviour of its
/// own.
/// </summary>
internal sealed class FindTab6Command : TabMenuItem
{
    public FindTab6Command(SuperFindPackage package)
        : base(package, 12822, 6)
    {
    }
}
