using System.Collections.ObjectModel;
using App.CodeMap;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Attaches tracking points to the Strings Review matches so their positions follow later edits
/// (the twin of SearchMatchTracker for the find results).
/// </summary>
internal static class MatchHighlighter
{
    internal static void TrackMatchLocations(ObservableCollection<SearchResultItem> results, IWpfTextView textView)
    {
        if (results == null || results.Count == 0 || textView == null)
            return;

        foreach (SearchResultItem result in results)
        {
            result.MatchLocationsGenerated = true;
            for (int i = 0; i < result.Matches.Count; i++)
            {
                ResultTreeItem match = result.Matches[i];
                // A match index is the 1-based column where the literal's text starts on the
                // row's first line; negative tracking keeps the point before text inserted at it.
                ITrackingPoint trackingPoint = TextViewHelpers.GetLineTrackingPoint(textView, result.MatchLineNumber, match.GetIndex() - 1, PointTrackingMode.Negative);
                match.SetTrackingPoint(trackingPoint);
            }
        }
    }
}
