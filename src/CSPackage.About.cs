namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// About: options pages only (AboutSettingsPage).
	/// </summary>
	public sealed partial class CSPackage {
		partial void CreateAbout() {
			CreateHost(() => new AboutSettingsPage());
		}
	}
}
