/// <summary>
/// Adds nothing to TabMenuItem except passing the package along with the fixed arguments 12823 and
/// 7.
/// </summary>
internal sealed class FindTab7Command : TabMenuItem
{
  public FindTab7Command(SuperFindPackage package) : base(package, 12823, 7)
  {
  }
}
