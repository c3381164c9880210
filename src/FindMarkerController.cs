/*
 * Keeps one ProFindScrollMap per text view and sends marker updates and clears to it. AddMarkers
 * gets or creates the view's map, caches it in a dictionary, and drops the entry when the view
 * closes. Clearing walks every slot index up to LimitDefaults.GetMaxItems(), either on one view's
 * map or on every cached map. Each method catches and logs exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// marker controller class
/// </summary>
internal sealed class FindMarkerController
{
  #region Fields
  /// <summary>
  /// Holds only views that have received markers through AddMarkers; each entry is removed by that
  /// view's Closed handler.
  /// </summary>
  Dictionary<IWpfTextView, ProFindScrollMap> lastSpans;
  #endregion Fields
  #region Methods 

  /// <summary>
  /// Initializes a new instance of the FindMarkerController class.
  /// </summary>
  public FindMarkerController()
  {
    try
    {
      this.lastSpans = new Dictionary<IWpfTextView, ProFindScrollMap>();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// removes markers
  /// </summary>
  public void ClearMarkers()
  {
    try
    {
      foreach (KeyValuePair<IWpfTextView, ProFindScrollMap> listItem in this.lastSpans)
      {
        // Clears every slot index below the limit, not just the ones in use; with a limit of 10,
        // slots 0 to 9 are cleared.
        for (int i = 0; i < LimitDefaults.GetMaxItems(); i++)
        {
          listItem.Value.ClearSlot(i);
        }
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// remove markers
  /// </summary>
  /// <param name="textView">The text view.</param>
  public void ClearViewMarkers(IWpfTextView textView)
  {
    try
    {
      ProFindScrollMap lastProvider = null;
      if (this.lastSpans.TryGetValue(textView, out lastProvider))
      {

        for (int i = 0; i < LimitDefaults.GetMaxItems(); i++)
        {
          lastProvider.ClearSlot(i);
        }
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  /// sets new markers
  /// </summary>
  /// <param name="locationList">The location list.</param>
  /// <param name="textView">The text view.</param>
  public void AddMarkers(List<Tuple<SnapshotSpan, int>> locationList, IWpfTextView textView)
  {
    try
    {
      // An empty list returns before Update is called, so the view's existing markers stay as they
      // are.
      if (locationList.Count == 0)
      {
        return;
      }
      if (textView == null)
      {
        DebugLog.LogMessage("MarkerController.AddMarker - textView is null");
        return;
      }
      ProFindScrollMap lastProvider = null;

      if (!this.lastSpans.TryGetValue(textView, out lastProvider))
      {
        // The property key makes the map a singleton per view, so a map already stored on the view
        // is reused instead of duplicated.
        lastProvider = textView.Properties.GetOrCreateSingletonProperty(
          "CS14ProFindMarkerSpansProvider",
          () => { return new ProFindScrollMap(textView); });
        this.lastSpans.Add(textView, lastProvider);
        // Without this handler the dictionary would keep closed views and their maps alive.
        textView.Closed += (sender, e) => { this.lastSpans.Remove(textView); };
      }



      if (lastProvider != null)
      {
        lastProvider.Update(locationList);
      }
      else
      {
        DebugLog.LogMessage("MarkerController.AddMarker - spanListProvider is null");
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  #endregion Methods 
}
