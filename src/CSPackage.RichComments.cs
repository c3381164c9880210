namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// Rich Comments: options pages only (RichCommentsOptions).
	/// </summary>
	public sealed partial class CSPackage {
		partial void CreateRichComments() {
			CreateHost(() => new RichCommentsOptions());
		}
	}
}
