using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Keeps a font sizer per text view and drops it again when it raises its font size event.
/// </summary>
internal sealed class FontSizerRegistry
{
	/// <summary>
	/// Collection of current text view sinks.
	/// </summary>
	private System.Collections.Generic.List<ClassificationFontSizer> sinks =
		new System.Collections.Generic.List<ClassificationFontSizer>();

	public FontSizerRegistry() { }

	/// <summary>
	///     Adds a new text view sink instance to collection. 
	/// </summary>
	/// <param name="textView"></param>
	/// <param name="classificationRegistry"></param>
	public void AddSink(IWpfTextView textView, IClassificationTypeRegistryService classificationRegistry)
	{
		try {
			ClassificationFontSizer sink = null;

			try {
				// A failing constructor is swallowed here and only logged as a null sink below.
				sink = new ClassificationFontSizer(textView, classificationRegistry);
			}
			catch {
			}

			if (sink != null) {
				sink.AddFontSizeChanged(OnSinkRemoved);
				sinks.Add(sink);
			}
			else {
				DebugLog.LogMessage("TextViewSinkManager.Add - sink is null");
			}
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	///     Handler of the text view sink's event. Removes
	///     this sink instance from the collection.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	private void OnSinkRemoved(System.Object sender, EventArgs args)
	{
		try {
			ClassificationFontSizer sink = sender as ClassificationFontSizer;
			if (sink != null && sinks.Contains(sink)) {
				sinks.Remove(sink);
			}
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	#region Call the individual objects' methods

	/// <summary>        
	///     Calls the refresh method of each particular sink object (usually per Text View)
	/// </summary>
	public void RemoveAllSinks()
	{
		foreach (ClassificationFontSizer sink in sinks) {
			sink.Refresh();
		}
	}
	#endregion

}
