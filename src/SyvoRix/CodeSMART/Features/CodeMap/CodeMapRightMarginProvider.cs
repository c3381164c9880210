/*
 * Exports the code map margin on the right side of primary document editors that show code,
 * passing the work to the shared base class with DockSide.Right.
 */
using System.ComponentModel.Composition;
using SyvoRix.CodeSMART.Helpers;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	/// <summary>
	/// The margin goes into the right container, after the vertical scroll bar container, for code
	/// content only.
	/// </summary>
	[Export(typeof(IWpfTextViewMarginProvider))]
	[Name("CS14CodeMapRightMarginProvider")]
	[ContentType("code")]
	[TextViewRole(PredefinedTextViewRoles.PrimaryDocument)]
	[MarginContainer(PredefinedMarginNames.Right)]
	[Order(After = PredefinedMarginNames.VerticalScrollBarContainer)]
	internal sealed class CodeMapRightMarginProvider : CodeMapMarginProviderBase, IWpfTextViewMarginProvider {
		[Import] private IOutliningManagerService outliningManagerService = null;
		[Import] private ITextSearchService textSearchService = null;
		[Import] ITextDocumentFactoryService textDocumentFactoryService = null;
		[Import] IEditorOperationsFactoryService editorOperationsFactoryService = null;

		/// <summary>
		/// Same arguments as the left provider, except for the dock side.
		/// </summary>
		IWpfTextViewMargin IWpfTextViewMarginProvider.CreateMargin(IWpfTextViewHost wpfTextViewHost, IWpfTextViewMargin marginParent) {
			return base.CreateMargin(wpfTextViewHost, marginParent, DockSide.Right,
				outliningManagerService, textSearchService, textDocumentFactoryService, editorOperationsFactoryService);
		}
	}
}
