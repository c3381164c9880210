using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text;

using System;
using System.Collections.Generic;

/// <summary>
/// Keeps one scroll map marker provider per text view and forwards span updates to it.
/// </summary>
internal sealed class StringsReviewMarkerController
{
    #region Fields

    /// <summary>
    /// Mapping of text views and their marker providers.
    /// </summary>
    Dictionary<IWpfTextView, StringsReviewScrollMap> _spanListProviders;

    #endregion
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public StringsReviewMarkerController()
    {
        try
        {
            // Entries are added in AddMarker and never removed here, so each view keeps its
            // provider for the controller's lifetime.
            _spanListProviders = new Dictionary<IWpfTextView, StringsReviewScrollMap>();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion
    #region Methods

    /// <summary>
    /// Clear markers for all views.
    /// </summary>
    public void ClearAllMarkers()
    {
        try
        {
            // Clear markers for all views
            foreach (KeyValuePair<IWpfTextView, StringsReviewScrollMap> x in _spanListProviders)
            {
                // Clear markers for the current view
                x.Value.ClearSlot(0);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Clear markers for specified text view.
    /// </summary>
    /// <param name="textView">Wpf text view.</param>
    public void ClearMarkers(IWpfTextView textView)
    {
        try
        {
            StringsReviewScrollMap spanListProvider = null;

            // Get span list provider for current view
            if (_spanListProviders.TryGetValue(textView, out spanListProvider))
                spanListProvider.ClearSlot(0);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Add a list of snapshot spans to the marker span provider of the text view.
    /// </summary>
    /// <param name="snapshotSpans">The spans to set as markers.</param>
    public void AddMarker(List<SnapshotSpan> snapshotSpans, IWpfTextView textView)
    {
        try
        {
            // Exit if text view doesn't exist
            if (textView == null)
            {
                DebugLog.LogMessage("MarkerController.AddMarker - textView is null");
                return;
            }

            StringsReviewScrollMap spanListProvider = null;

            // Get span list provider for current view
            if (!_spanListProviders.TryGetValue(textView, out spanListProvider))
            {
                // Set property for new provider instance if none exists for the current view
                spanListProvider = textView.Properties.GetOrCreateSingletonProperty("CS14StringsReviewMarkerSpansProvider", () =>
                    new StringsReviewScrollMap(textView));

                // Add to the dictionary
                _spanListProviders.Add(textView, spanListProvider);
                textView.Closed += (sender, e) => { _spanListProviders.Remove(textView); };
            }

            // Provide spans to the new span list provider
            if (spanListProvider != null)
                spanListProvider.SetSpans(snapshotSpans, 0);
            else
                DebugLog.LogMessage("MarkerController.AddMarker - spanListProvider is null");
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
    #endregion
}
