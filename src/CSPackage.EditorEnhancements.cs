namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// Editor Enhancements: options pages only (EditorEnhancementsPage, Dialogs.cs).
	/// </summary>
	public sealed partial class CSPackage {
		partial void CreateEditorEnhancements() {
			CreateHost(() => new EditorEnhancementsPage());
		}
	}
}
