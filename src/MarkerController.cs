using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Keeps the marker providers of the text views.
/// </summary>
internal sealed partial class MarkerController {
    private Dictionary<IWpfTextView, ScrollMapView> _providers;

    public MarkerController() {
        try {
            _providers = new Dictionary<IWpfTextView, ScrollMapView>();
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Clears the markers of all views.
    /// </summary>
    public void ClearAllMarkers() {
        try {
            foreach (KeyValuePair<IWpfTextView, ScrollMapView> pair in _providers) {
                // Clears the markers at index 0 of every provider this controller has seen.
                pair.Value.ClearSlot(0);
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Clears the markers of the given view.
    /// </summary>
    /// <param name="textView"></param>
    public void ClearMarkers(IWpfTextView textView) {
        try {
            ScrollMapView provider = null;
            // Views never passed to AddMarker have no provider and are ignored.
            if (_providers.TryGetValue(textView, out provider)) {
                provider.ClearSlot(0);
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Adds a marker for the span in the given view.
    /// </summary>
    /// <param name="textView"></param>
    /// <param name="span"></param>
    public void AddMarker(IWpfTextView textView, SnapshotSpan span) {
        ViewCapture capture = new ViewCapture();
        capture.TextView = textView;
        try {
            if (capture.TextView == null) {
                DebugLog.LogMessage("MarkerController.AddMarker - textView is null");
                return;
            }
            ScrollMapView spanListProvider = null;
            if (!_providers.TryGetValue(capture.TextView, out spanListProvider)) {
                // The singleton property keeps one provider per view even if another component
                // asked for it first; the local dictionary then caches it.
                spanListProvider = capture.TextView.Properties.GetOrCreateSingletonProperty<ScrollMapView>("CS14SuperCopyPasteMarkerSpansProvider", new Func<ScrollMapView>(capture.CreateProvider));
                _providers.Add(capture.TextView, spanListProvider);
                capture.TextView.Closed += (sender, e) => { _providers.Remove((IWpfTextView)sender); };
            }
            if (spanListProvider != null) {
                // Markers always go into index 0, the same set the clear methods empty.
                spanListProvider.AddSpan(0, span);
            }
            else {
                DebugLog.LogMessage("MarkerController.AddMarker - spanListProvider is null");
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    private sealed partial class ViewCapture {
        public IWpfTextView TextView;

        /// <summary>
        /// Creates the marker spans provider of the captured view.
        /// </summary>
        public ScrollMapView CreateProvider() {
            return new ScrollMapView(TextView);
        }
    }
}
