sealed class PackageCommandOptions : TabMenuItem
{
    /// <summary>
    /// The command id and index are passed through to TabMenuItem unchanged.
    /// </summary>
    public PackageCommandOptions(SuperFindPackage package) : base(package, 12819, 3)
    {
    }
}
