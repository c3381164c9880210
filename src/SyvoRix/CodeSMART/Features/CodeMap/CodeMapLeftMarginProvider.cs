/*
 * Exports the code map margin on the left side of primary document editors that show code. All the
 * work is passed to the shared base class with DockSide.Left.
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
	/// The margin goes into the left container, before the glyph margin, for code content in
	/// primary document views.
	/// </summary>
	[Export(typeof(IWpfTextViewMarginProvider))]
	[Name("CS14CodeMapLeftMarginProvider")]
	[MarginContainer(PredefinedMarginNames.Left)]
	[Order(Before = PredefinedMarginNames.Glyph)]
	[ContentType("code")]
	[TextViewRole(PredefinedTextViewRoles.PrimaryDocument)]
	internal sealed class CodeMapLeftMarginProvider : CodeMapMarginProviderBase, IWpfTextViewMarginProvider {
		/// <summary>
		/// These editor services are injected by MEF and forwarded unchanged to the base
		/// CreateMargin.
		/// </summary>
		[Import] private IOutliningManagerService outliningManagerService = null;
		[Import] private ITextSearchService textSearchService = null;
		[Import] ITextDocumentFactoryService textDocumentFactoryService = null;
		[Import] IEditorOperationsFactoryService editorOperationsFactoryService = null;

		IWpfTextViewMargin IWpfTextViewMarginProvider.CreateMargin(IWpfTextViewHost wpfTextViewHost, IWpfTextViewMargin marginParent) {
			return base.CreateMargin(wpfTextViewHost, marginParent, DockSide.Left,
				outliningManagerService, textSearchService, textDocumentFactoryService, editorOperationsFactoryService);
		}
	}
}
