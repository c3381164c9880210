namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// Super Copy-Paste: options pages only (SuperCopyPasteOptions); the history panel itself is
	/// created per view by SuperCopyPasteListener.
	/// </summary>
	public sealed partial class CSPackage {
		partial void CreateSuperCopyPaste() {
			CreateHost(() => new SuperCopyPasteOptions());
		}
	}
}
