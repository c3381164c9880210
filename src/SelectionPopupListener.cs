/*
 * Exports the adornment layer for the selection popup and a listener for document views with text
 * content. The listener hands each new view, with its editor operations, to one shared popup
 * controller registry.
 */
using System;
using System.Windows.Controls;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Language.StandardClassification;
using Microsoft.VisualStudio.TextManager.Interop;

#region Selection popup definition
/// <summary>
/// Defines the selection popup adornment layer and attaches the popup controller to document views.
/// </summary>
[Export(typeof(IWpfTextViewCreationListener))]
[ContentType("text")]
[TextViewRole("DOCUMENT")]
internal sealed class SelectionPopupListener : IWpfTextViewCreationListener
{
	/// <summary>
	/// MEF reads this field only for its attributes. Views look the layer up by this name, and
	/// ordering it after Caret stacks it above the caret layer.
	/// </summary>
	[Export(typeof(AdornmentLayerDefinition))]
	[Name("CS14SelectionPopupAdornmentLayer")]
	[Order(After = "Caret")]
	public AdornmentLayerDefinition selectionPopupLayer;

	private IEditorOperationsFactoryService editorOperationsFactory;
	private SelectionPopupControllerRegistry popupController;

	public SelectionPopupListener()
	{
		try {
			// One registry serves every view this listener sees. If constructing it throws,
			// popupController stays null, and each later TextViewCreated call fails and is logged.
			popupController = new SelectionPopupControllerRegistry();
		}
		catch (System.Exception e) {
			DebugLog.LogException(e);
		}
	}

	[Import]
	internal IEditorOperationsFactoryService EditorOperationsFactory
	{
		get {
			return editorOperationsFactory;
		}
		set {
			editorOperationsFactory = value;
		}
	}

	void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView textView)
	{
		try {
			// Editor operations are obtained per view from the imported factory and passed along
			// with the view.
			IEditorOperations operations = EditorOperationsFactory.GetEditorOperations(textView);
			popupController.AttachView(textView, operations);
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}
}
#endregion //Selection popup definition
