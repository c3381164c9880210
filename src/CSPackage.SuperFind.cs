using Microsoft.VisualStudio.Shell;

namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The find feature: its results tool window and its host (SuperFindPackage).
	/// </summary>
	[ProvideToolWindow(typeof(SyvoRix.CodeSMART.Features.ProFind.UI.Results.Pane))]
	public sealed partial class CSPackage {
		private SuperFindPackage superFind;

		partial void CreateSuperFind() {
			superFind = CreateHost(() => new SuperFindPackage());
		}

		internal SuperFindPackage GetSuperFind() {
			return superFind;
		}
	}
}
