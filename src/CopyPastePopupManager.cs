using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;

/// <summary>
/// Creates one copy-paste overlay per text view; all share a single history so items carry across
/// views.
/// </summary>
internal sealed class CopyPastePopupManager
{
    #region Fields

    private RecentItemsHistory _data = new RecentItemsHistory();
    private List<CopyPasteOverlay> _monitorList = new List<CopyPasteOverlay>();

    #endregion

    #region Constructor and Destructor
    /// <summary>
    /// Initializes a new instance of the CopyPastePopupManager class.
    /// </summary>
    public CopyPastePopupManager()
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// Monitor the a new text view created.
    /// </summary>
    /// <param name="textView">View instance.</param>
    /// <param name="editOperations">An edit operation instance.</param>
    /// <param name="vsFactory">The IVsEditorAdaptersFactoryService service instance.</param>
    public void CreatePopup(IWpfTextView textView, IEditorOperations editOperations,
                                       IVsEditorAdaptersFactoryService vsFactory)
    {
        try
        {
            // The shared history instance is passed in, not copied per view.
            var monitor = new CopyPasteOverlay(textView, editOperations, vsFactory, this._data);
            // The overlay signals here when its view closes, which removes it from the list so
            // closed views are not kept alive.
            monitor.AddChangedHandler(new EventHandler(this.ClipboardMonitorClosedTextView));
            this._monitorList.Add(monitor);
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Handle TextViewClosed event handle.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event args.</param>
    private void ClipboardMonitorClosedTextView(object sender, EventArgs e)
    {
        try
        {
            var monitor = sender as CopyPasteOverlay;
            if (monitor != null)
                this._monitorList.Remove(monitor);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
    #endregion
}
