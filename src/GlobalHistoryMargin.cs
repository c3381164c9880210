using System;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Defines the margin that displays the global history.
/// </summary>
internal sealed class GlobalHistoryMargin : ITextViewMargin, IWpfTextViewMargin, IDisposable {
    #region GlobalHistoryMargin attributes

    /// <summary>
    /// Controller of the history panel.
    /// </summary>
    private GlobalHistoryController _historyController;
    /// <summary>
    /// Host control of margin.
    /// </summary>
    private IWpfTextViewHost hostControl;
    /// <summary>
    /// Data buffer of the text view.
    /// </summary>
    private ITextBuffer dataBuffer;
    #endregion
    #region GlobalHistoryMargin implementation
    /// <summary>
    /// Initializes a new instance of the <see cref="GlobalHistoryMargin"/> class for the specified <see cref="IWpfTextViewHost"/>.
    /// </summary>
    /// <param name="textViewHost">The <see cref="IWpfTextViewHost"/> object for which to create the margin.</param>
    /// <param name="historyItems">Recent items shown in the margin.</param>
    public GlobalHistoryMargin(IWpfTextViewHost textViewHost, ObservableCollection<RecentItem> historyItems) {
        // Any failure leaves the controller null, so the margin reports size 0 and no visual
        // element instead of throwing.
        try {
            if (textViewHost == null) {
                return;
            }

            // set host object on field
            hostControl = textViewHost;
            // A view whose buffer cannot be read gets no controller and no Closed handler.
            try { dataBuffer = hostControl.TextView.TextBuffer; }
            catch { }
            if (dataBuffer == null) {
                return;
            }

            _historyController = new GlobalHistoryController(hostControl.TextView, historyItems);

            // if host is closed then host field to nulling
            hostControl.Closed += new EventHandler(OnTextViewClosed);
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Returns the margin registered under the given name.
    /// </summary>
    /// <param name="marginName"></param>
    /// <returns></returns>
    ITextViewMargin ITextViewMargin.GetTextViewMargin(string marginName) {
        try {
            // Only this margin's own name is answered. The instance comes from the view property
            // bag, not from this object.
            if (!marginName.Equals("CS14GlobalHistoryMargin")) {
                return null;
            }
            GlobalHistoryMargin margin = null;
            try {
                hostControl.TextView.Properties.TryGetProperty<GlobalHistoryMargin>("CS14GlobalHistoryMargin", out margin);
                if (margin == null) {
                    DebugLog.LogMessage("Cannot get GlobalHistoryMargin in GlobalHistoryMargin ITextViewMargin.GetTextViewMargin(string marginName)");
                }
            }
            catch (Exception ex) {
                DebugLog.LogException("Exception while getting GlobalHistoryMargin", ex);
            }
            return margin;
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
            return null;
        }

    }
    #region TextViewClose
    void OnTextViewClosed(object sender, EventArgs e) {
        try {
            // Removal works with a new delegate because delegate equality compares target and
            // method. Nulling the fields lets the view and controller be freed after close.
            hostControl.Closed -= new EventHandler(OnTextViewClosed);
            _historyController = null;
            hostControl = null;
            dataBuffer = null;
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    #endregion

    FrameworkElement IWpfTextViewMargin.VisualElement {
        get {
            try {
                // After close or a failed start the margin has no visual element.
                return _historyController != null ? _historyController.GetRootElement() : null;
            }
            catch (Exception ex) {
                DebugLog.LogException(ex);
                return null;
            }
        }
    }
    /// <summary>
    /// Returns whether margin enabled.
    /// </summary>
    bool ITextViewMargin.Enabled {
        get { return true; }
    }

    double ITextViewMargin.MarginSize {
        get {
            try {
                return _historyController != null ? _historyController.GetPanelWidth() : 0d;
            }
            catch (Exception ex) {
                DebugLog.LogException(ex);
                return 0d;
            }
        }
    }
    /// <summary>
    /// Disposes an instance of <see cref="GlobalHistoryMargin"/> class.
    /// </summary>
    void IDisposable.Dispose() { }

    #endregion
}
