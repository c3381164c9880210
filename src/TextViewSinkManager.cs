/*
 * Holds references to the CodeChangeMonitor objects created for text views and registers
 * OnSinkClosed as each monitor's listener, so the list forgets a monitor once that monitor reports
 * back.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Keeps a change monitor for every open text view and drops it when the view closes.
/// </summary>
internal sealed class TextViewSinkManager {
   private List<CodeChangeMonitor> _sinks = new List<CodeChangeMonitor>();

   public TextViewSinkManager() {
   }

   public void AddTextView(IWpfTextView textView) {
      try {
         CodeChangeMonitor sink = null;
         // A monitor whose constructor throws is not kept; only a log message records it.
         try {
            sink = new CodeChangeMonitor(textView);
         } catch {
         }
         if (sink != null) {
            sink.AddListener(new EventHandler(this.OnSinkClosed));
            this._sinks.Add(sink);
         } else {
            DebugLog.LogMessage("TextViewSinkManager.Add - sink is null");
         }
      } catch (Exception ex) {
         DebugLog.LogException(ex);
      }
   }

   private void OnSinkClosed(object sender, EventArgs e) {
      try {
         CodeChangeMonitor sink = sender as CodeChangeMonitor;
         // Senders of another type, or monitors not in the list, are logged and otherwise ignored.
         if (sink != null && this._sinks.Contains(sink)) {
            this._sinks.Remove(sink);
         } else {
            DebugLog.LogMessage("TextViewSinkManager._sink_Closed - sink is null");
         }
      } catch (Exception ex) {
         DebugLog.LogException(ex);
      }
   }
}
