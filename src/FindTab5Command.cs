/// <summary>
/// Menu command for the result set tab at zero-based index 5, registered under command id 12821.
/// </summary>
internal sealed class FindTab5Command : TabMenuItem
{
    public FindTab5Command(SuperFindPackage package)
        : base(package, 12821, 5)
    {
    }
}
