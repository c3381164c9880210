using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;

/// <summary>
/// Keeps one selection popup controller per document view and drops it when its view closes.
/// </summary>
internal sealed class SelectionPopupControllerRegistry
{
	/// <summary>
	/// Controllers of the open views.
	/// </summary>
	private List<SelectionPopupController> controllers = new List<SelectionPopupController>();

	public SelectionPopupControllerRegistry() { }

	/// <summary>
	/// Creates the popup controller of a newly created view.
	/// </summary>
	public void AttachView(IWpfTextView textView, IEditorOperations operations)
	{
		try {
			SelectionPopupController controller = new SelectionPopupController(textView, operations);
			// The controller raises this event when its view closes.
			controller.AddSelectionChangedHandler(OnViewClosed);
			controllers.Add(controller);
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Removes and disposes the controller whose view closed.
	/// </summary>
	private void OnViewClosed(object sender, EventArgs args)
	{
		try {
			SelectionPopupController controller = sender as SelectionPopupController;
			if (controller == null || !controllers.Remove(controller)) {
				return;
			}
			controller.RemoveSelectionChangedHandler(OnViewClosed);
			controller.Dispose();
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}
}
