#pragma warning disable 1591

internal sealed class MenuCommandItem : TabMenuItem
{
    public MenuCommandItem(SuperFindPackage package)
        : base(package, 12816, 0)
    {
    }
}
