/// <summary>
/// This class defines a plain menu command of the package.
/// </summary>
internal sealed class FindTab9Command : TabMenuItem {
   /// <summary>
   /// Only passes the package and fixed values to the base. All behaviour comes from TabMenuItem.
   /// </summary>
   public FindTab9Command(SuperFindPackage package) : base(package, 12825, 9) {
   }
}
