namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The code highlighting host (CodeHighlightingSettingsPage): marker commands and the markers of each view.
	/// </summary>
	public sealed partial class CSPackage {
		private CodeHighlightingSettingsPage codeHighlighting;

		partial void CreateCodeHighlighting() {
			codeHighlighting = CreateHost(() => new CodeHighlightingSettingsPage());
		}

		internal CodeHighlightingSettingsPage GetCodeHighlighting() {
			return codeHighlighting;
		}
	}
}
