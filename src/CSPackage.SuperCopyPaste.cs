namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// Super Copy-Paste: options pages only (SuperCopyPasteOptions); the history panel itself is
	/// created per view by SuperCopyPasteListener.
	/// </summary>
	public sealed partial class CSPackage {
		private readonly PackageCommandFilter commandFilter = new PackageCommandFilter();

		/// <summary>
		/// The command filter the history panel turns on for its own view while it shows its
		/// expanded list.
		/// </summary>
		internal PackageCommandFilter GetCommandFilter() {
			return commandFilter;
		}

		partial void CreateSuperCopyPaste() {
			CreateHost(() => new SuperCopyPasteOptions());
		}
	}
}
