using Microsoft.VisualStudio.Shell;

namespace SyvoRix.CodeSMART.Package {
	/// <summary>
	/// Strings Review: its results tool window and its host (StringsReviewPane).
	/// </summary>
	[ProvideToolWindow(typeof(SyvoRix.CodeSMART.Features.StringsReview.UI.Results.Pane))]
	public sealed partial class CSPackage {
		private StringsReviewPane stringsReview;

		partial void CreateStringsReview() {
			stringsReview = CreateHost(() => new StringsReviewPane());
		}

		internal StringsReviewPane GetStringsReview() {
			return stringsReview;
		}
	}
}
