internal sealed class ProductCommand2 : TabMenuItem
{
  /// <summary>
  /// All behaviour comes from TabMenuItem. This class only supplies the two numbers passed to it.
  /// </summary>
  public ProductCommand2(SuperFindPackage package) : base(package, 12823, 7)
  {
  }
}
