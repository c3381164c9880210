/// <summary>
/// Menu command entry for the code map. The numbers passed to the base constructor are kept as they
/// are.
/// </summary>
internal sealed class CodeMapCommand : TabMenuItem
{
    public CodeMapCommand(SuperFindPackage package)
       : base(package, 12817, 1)
    {
    }
}
