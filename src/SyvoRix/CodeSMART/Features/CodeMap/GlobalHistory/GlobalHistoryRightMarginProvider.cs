/*
 * Exports a global history margin in the bottom control container of primary document editors that
 * show code, passing the work to the base class with DockSide.Right.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory {
	/// <summary>
	/// The placement matches the left provider. Only the dock side passed to the base differs.
	/// </summary>
	[Export(typeof(IWpfTextViewMarginProvider))]
	[Name("CS14GlobalHistoryRightMarginProvider")]
	[ContentType("code")]
	[TextViewRole(PredefinedTextViewRoles.PrimaryDocument)]
	[MarginContainer(PredefinedMarginNames.BottomControl)]
	[Order(Before = PredefinedMarginNames.ZoomControl)]
	internal sealed class GlobalHistoryRightMarginProvider : GlobalHistoryMarginProviderBase, IWpfTextViewMarginProvider {
		IWpfTextViewMargin IWpfTextViewMarginProvider.CreateMargin(IWpfTextViewHost wpfTextViewHost, IWpfTextViewMargin marginParent) {
			return base.CreateMargin(wpfTextViewHost, marginParent, DockSide.Right);
		}
	}
}
