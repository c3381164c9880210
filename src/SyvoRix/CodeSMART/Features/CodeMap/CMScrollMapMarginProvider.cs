/*
 * Supplies a scroll-map margin beside the vertical scroll bar of code document views, through MEF.
 * At most one margin exists per text view. It is stored in the view's property bag, and an
 * outlining manager for that view is handed to it. No margin is created while the visibility flag
 * is set, while IsMarginVisible says no, or when creation throws.
 */
using System;
using System.ComponentModel.Composition;
using SyvoRix.CodeSMART.Helpers;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Utilities;
using EnvDTE;

namespace SyvoRix.CodeSMART.Features.CodeMap {
	[Export(typeof(IWpfTextViewMarginProvider))]
	[Name("SyvoRixCodeMapScrollMapMargin")]
	[TextViewRole(PredefinedTextViewRoles.Document)]
	[Order(Before = PredefinedMarginNames.VerticalScrollBar)]
	[ContentType("code")]
	[MarginContainer(PredefinedMarginNames.VerticalScrollBarContainer)]
	internal sealed partial class CMScrollMapMarginProvider : IWpfTextViewMarginProvider {
		/// <summary>
		/// Filled in by MEF when the provider is composed, before CreateMargin is called.
		/// </summary>
		[Import] IOutliningManagerService outliningManagerService = null;

		IOutliningManager outliningService;

		SolutionEvents solutionEvents;

		/// <summary>
		/// When true, CreateMargin returns no margin at all. It is toggled only by the two methods
		/// below.
		/// </summary>
		bool isSolutionPaneWindowFrameVisible;
		public CMScrollMapMarginProvider() {
		}

		IWpfTextViewMargin IWpfTextViewMarginProvider.CreateMargin(IWpfTextViewHost wpfTextViewHost, IWpfTextViewMargin marginParent) {
			if (this.isSolutionPaneWindowFrameVisible) {
				return null;
			}

			try {
				try {
					var contentTypeName = wpfTextViewHost.TextView.TextBuffer.ContentType.TypeName;
				} catch {
				}

				if (IsMarginVisible(wpfTextViewHost)) {
					// The factory runs only the first time for a view. Later calls for the same
					// view return the stored instance, so repeated margin requests never make a
					// second ScrollMapMargin.
					var marginContainer = wpfTextViewHost.TextView.Properties.GetOrCreateSingletonProperty<ScrollMapMargin>("CS14ScrollMapMargin", () => {
						return new ScrollMapMargin(wpfTextViewHost, outliningManagerService.GetOutliningManager(wpfTextViewHost.TextView));
					});

					return marginContainer;
				}
				else {
					return null;
				}
			} catch (Exception ex) {
				DebugLog.LogException(ex);
				return null;
			}
		}

		void SetSolutionPaneWindowFrameVisible() {
			this.isSolutionPaneWindowFrameVisible = true;
		}

		void ClearSolutionPaneWindowFrameVisible() {
			this.isSolutionPaneWindowFrameVisible = false;
		}
	}
}
