using Microsoft.VisualStudio.Shell;

namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// The Code Flow Explorer: its tool window and its host (CodeFlowExplorerMenu).
	/// </summary>
	[ProvideToolWindow(typeof(SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results.Pane))]
	public sealed partial class CSPackage {
		partial void CreateCodeFlowExplorer() {
			CreateHost(() => new CodeFlowExplorerMenu());
		}
	}
}
