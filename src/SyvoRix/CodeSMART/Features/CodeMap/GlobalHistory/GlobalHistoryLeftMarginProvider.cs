/*
 * Exports a global history margin in the bottom control container of primary document editors that
 * show code, passing the work to the base class with DockSide.Left.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory {
	/// <summary>
	/// It sits before the zoom control. Only the dock side sets it apart from the right provider.
	/// </summary>
	[Export(typeof(IWpfTextViewMarginProvider))]
	[Name("CS14GlobalHistoryLeftMarginProvider")]
	[MarginContainer(PredefinedMarginNames.BottomControl)]
	[Order(Before = PredefinedMarginNames.ZoomControl)]
	[ContentType("code")]
	[TextViewRole(PredefinedTextViewRoles.PrimaryDocument)]
	internal sealed class GlobalHistoryLeftMarginProvider : GlobalHistoryMarginProviderBase, IWpfTextViewMarginProvider {
		IWpfTextViewMargin IWpfTextViewMarginProvider.CreateMargin(IWpfTextViewHost wpfTextViewHost, IWpfTextViewMargin marginParent) {
			return base.CreateMargin(wpfTextViewHost, marginParent, DockSide.Left);
		}
	}
}
