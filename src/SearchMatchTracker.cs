/*
 * Gives each match of each search result a tracking point on the result's line, so its position
 * follows later edits, and marks the result's locations as generated. Negative tracking keeps a
 * point to the left of text inserted exactly at it.
 */
using System.Collections.ObjectModel;
using App.CodeMap;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

internal static class SearchMatchTracker
{
    internal static void TrackMatchPositions(ObservableCollection<SearchResultItem2> results, IWpfTextView textView)
    {
        if (results == null || results.Count == 0 || textView == null)
            return;

        foreach (SearchResultItem2 result in results)
        {
            result.MatchLocationsGenerated = true;
            int shift = 0;
            for (int i = 0; i < result.Matches.Count; i++)
            {
                TreeNodeItem match = result.Matches[i];
                // The offset passed is the match index minus one plus shift. For example, if the
                // first match's Label is 2 characters longer than its Text, a second match at
                // index 10 gets offset 11.
                ITrackingPoint trackingPoint = TextViewHelpers.GetLineTrackingPoint(textView, result.MatchLineNumber, match.GetIndex() - 1 + shift, PointTrackingMode.Negative);
                match.SetTrackingPoint(trackingPoint);
                // After a replace the line holds the replacements, so each later match moves by
                // the length the earlier ones changed.
                if (result.IsReplaceMode)
                    shift += match.Label().Length - match.Text.Length;
            }
        }
    }
}
