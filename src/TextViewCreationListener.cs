/*
 * Listens for document views of code content. On a view's first aggregate focus it gives the
 * imported format-map service to the shared format cache if none is set yet. Unless activation is
 * expired, it also registers the view with a font-sizer registry. The package's options-changed
 * event removes every registered sink.
 */
#region Our using

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

#endregion

[Export(typeof(IWpfTextViewCreationListener))]
[ContentType("code")]
[TextViewRole(PredefinedTextViewRoles.Document)]
internal sealed class TextViewCreationListener : IWpfTextViewCreationListener {
	#region Imports
	// ReSharper disable UnassignedField.Compiler
	// ReSharper disable UnusedAutoPropertyAccessor.Compiler
	[Import]
	private IClassificationFormatMapService formatMapService;
	[Import]
	private IClassificationTypeRegistryService typeRegistry;
	// ReSharper restore UnusedAutoPropertyAccessor.Compiler
	// ReSharper restore UnassignedField.Compiler

	#endregion Imports

	#region Private Fields

	private FontSizerRegistry sinkManager;
	private List<object> items;

	#endregion Private Fields

	#region Constructor

	/// <summary>
	/// The package event is subscribed last. If GetPackage still returns null, the exception is
	/// logged and the listener runs without the reset hook.
	/// </summary>
	public TextViewCreationListener() {
		try {
			items = new List<object>();
			sinkManager = new FontSizerRegistry();
			PackageServices.GetPackage().CsOptionsChanged += OnSinksReset;
		} catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}
	#endregion // Constructor

	#region IWpfTextViewCreationListener Members

	void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView view) {
		// A view that already has focus is handled at once, because GotAggregateFocus would only
		// fire after focus leaves and returns.
		if (view.HasAggregateFocus) {
			OnGotAggregateFocus(view, null);
			return;
		}
		view.GotAggregateFocus += OnGotAggregateFocus;
	}

	#endregion

	#region Private Methods

	private void OnGotAggregateFocus(object sender, System.EventArgs args) {
		try {
			// Only the first focus attaches a sink.
			((IWpfTextView)sender).GotAggregateFocus -= OnGotAggregateFocus;
			// ReSharper disable once UseNullPropagation
			if (PackageServices.GetFormatCache().GetFormatMapService() == null) {
				PackageServices.GetFormatCache().SetFormatMapService(formatMapService);
			}
			// A view focused while activation is expired gets no sink, and since its handler is
			// already removed it will not get one later.
			if (PackageServices.Activation != ActivationState.Expired) {
				sinkManager.AddSink(sender as IWpfTextView, typeRegistry);
			}
		} catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Existing views are not re-added here. Only views that get their first focus after this point
	/// receive sinks again.
	/// </summary>
	private void OnSinksReset(object sender, System.EventArgs args) {
		try {
			if (sinkManager != null) {
				sinkManager.RemoveAllSinks();
			}
		} catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}
	#endregion // Private Methods
}
