namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The code map's host (CodeMapState): its focus command, options pages and per-project stores.
	/// </summary>
	public sealed partial class CSPackage {
		private CodeMapState codeMapState;

		partial void CreateCodeMapState() {
			codeMapState = CreateHost(() => new CodeMapState());
		}

		internal CodeMapState GetCodeMapState() {
			return codeMapState;
		}
	}
}
