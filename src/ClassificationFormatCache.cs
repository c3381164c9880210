/*
 * Caches one classification format map per WPF text view, fetched lazily from a format map
 * service, and tracks nested batch updates per view with a counter. BeginBatch and EndBatch calls
 * must pair up. The map's BeginBatchUpdate runs only on the outermost begin, and EndBatchUpdate
 * runs only on the matching outermost end, and only if this cache started that batch. RemoveView
 * drops all state kept for a view.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Classification;
using System.Collections.Generic;

internal sealed class ClassificationFormatCache
{

    IClassificationFormatMapService classificationFormatMapService = null;
    Dictionary<IWpfTextView, IClassificationFormatMap> mapTextViewFormatMaps = new Dictionary<IWpfTextView, IClassificationFormatMap>();

    /// <summary>
    /// Nesting depth of BeginBatch calls per view. It is created at 0 together with the cached map,
    /// so the indexer increments in BeginBatch always find an entry.
    /// </summary>
    Dictionary<IWpfTextView, int> mapTextViewBatchCounts = new Dictionary<IWpfTextView, int>();

    /// <summary>
    /// Views whose current batch update was begun here, so EndBatch does not end a batch that was
    /// already running when it was begun.
    /// </summary>
    HashSet<IWpfTextView> mapTextViewOwnedBatches = new HashSet<IWpfTextView>();

    //------------------------------------------------------------------------------
    public IClassificationFormatMapService GetFormatMapService()
    {
        return classificationFormatMapService;
    }

    //------------------------------------------------------------------------------
    public void SetFormatMapService(IClassificationFormatMapService formatService)
    {
        classificationFormatMapService = formatService;
    }


    //------------------------------------------------------------------------------
    public IClassificationFormatMap GetFormatMap(IWpfTextView textView)
    {
        IClassificationFormatMap classificationFormatMap = null;

        //  try to get one from the dictionary
        if (mapTextViewFormatMaps.TryGetValue(textView, out classificationFormatMap) && classificationFormatMap != null)
            return classificationFormatMap;
        //  if the map service is valid, try to get a map for the text view
        if (GetFormatMapService() != null)
        {
            // On a cache miss the service is asked for a map. A null result is not cached, so the
            // next call asks again.
            classificationFormatMap = GetFormatMapService().GetClassificationFormatMap(textView);
            // if a map is retrieved, add it to maps
            if (classificationFormatMap != null)
            {
                mapTextViewFormatMaps.Add(textView, classificationFormatMap);
                mapTextViewBatchCounts.Add(textView, 0);
            }
        }
        return classificationFormatMap;
    }

    //------------------------------------------------------------------------------
    public void RemoveView(IWpfTextView textView)
    {
        mapTextViewFormatMaps.Remove(textView);
        mapTextViewBatchCounts.Remove(textView);
        mapTextViewOwnedBatches.Remove(textView);
    }


    //------------------------------------------------------------------------------
    public bool BeginBatch(IWpfTextView textView)
    {
        // get the format map for the text view
        IClassificationFormatMap classificationFormatMap = GetFormatMap(textView);
        if (classificationFormatMap != null)
        {
            mapTextViewBatchCounts[textView] = ++mapTextViewBatchCounts[textView]; ;
            // For example, two nested BeginBatch calls give counts 1 and then 2. Only the first
            // call starts the batch, and only if the map was not already batching.
            if ((mapTextViewBatchCounts[textView] == 1) && (!classificationFormatMap.IsInBatchUpdate))
            {
                classificationFormatMap.BeginBatchUpdate();
                mapTextViewOwnedBatches.Add(textView);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    //------------------------------------------------------------------------------
    public bool EndBatch(IWpfTextView textView)
    {
        // get the format map for the text view
        IClassificationFormatMap classificationFormatMap = GetFormatMap(textView);
        if (classificationFormatMap != null)
        {

            mapTextViewBatchCounts[textView] = --mapTextViewBatchCounts[textView]; ;

            // Remove both tests and clears ownership. Unwinding from 2 to 1 to 0 ends the batch
            // only at 0, and only when this cache began it.
            if ((mapTextViewBatchCounts[textView] == 0) && mapTextViewOwnedBatches.Remove(textView) && (classificationFormatMap.IsInBatchUpdate))
                classificationFormatMap.EndBatchUpdate();

            return true;
        }
        else
        {
            return false;
        }
    }
}
