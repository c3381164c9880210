using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using App.CodeMap;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Manages editor color markers for search results.
/// </summary>
/// <threadsafety static="false" instance="true" />
internal sealed class EditorColorMarkerManager
{
    /// <summary>
    /// The owner pane supplies the highlight filter and the results tree. Markers go to the
    /// package's shared marker tagger.
    /// </summary>
    private StringsReviewPane owner;

    /// <summary>
    /// Initializes a new instance of the
    /// EditorColorMarkerManager class.
    /// </summary>
    /// <param name="pane">Owner <see cref="StringsReviewPane">pane</see></param>
    public EditorColorMarkerManager(StringsReviewPane pane)
    {
        SetOwner(pane);
    }

    #region Properties & indexers

    /// <summary>
    /// Gets the owner pane.
    /// </summary>
    /// <value>The owner pane.</value>
    private StringsReviewPane GetOwner()
    {
        return owner;
    }

    /// <summary>
    /// Sets the owner pane.
    /// </summary>
    /// <value>The owner pane.</value>
    private void SetOwner(StringsReviewPane pane)
    {
        owner = pane;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Updates editor text markers in the active document.
    /// </summary>
    internal void UpdateActiveDocumentMarkers(bool trackLocations)
    {
        // When highlighting is off, nothing is added. Markers already shown are not cleared here.
        if (!GetOwner().GetFilter().IsEnabled())
        {
            return;
        }

        EnvDTE.ProjectItem projectItem = null;

        // The active document may be missing or may have no project item. The exception is
        // swallowed and no markers are added.
        try
        {
            projectItem = PackageServices.GetDte().ActiveDocument.ProjectItem;
        }
        catch
        {
            // Don't log
        }

        if (projectItem != null)
        {
            ObservableCollection<SearchResultItem> items = null;

            // Only the first results header for the active project item is used. The results are
            // read from the pane, since a run detaches them from the tree while it rebuilds them.
            foreach (ResultHeader header in GetOwner().GetResults())
            {
                if (header.ProjectItem != projectItem)
                {
                    continue;
                }

                items = header.Items;
                break;
            }

            // This check is needed because ApplyMarkers throws on a null or empty list.
            if (items != null && items.Count > 0)
            {
                IWpfTextView view = TextViewHelpers.GetWpfTextViewForItem(projectItem);

                if (view == null)
                {
                    return;
                }

                if (trackLocations)
                {
                    // Tracking runs before ApplyMarkers because that method reads each match's
                    // tracking point.
                    MatchHighlighter.TrackMatchLocations(items, view);
                }

                // Update
                ApplyMarkers(items, view);
            }
        }
    }

    /// <summary>
    /// Updates editor text markers in a particulate <see cref="IWpfTextView">text view</see>.
    /// </summary>
    internal void UpdateMarkersForView(IWpfTextView view)
    {
        // Headers are matched by the view their project item opens in. Only the first match is
        // updated.
        foreach (ResultHeader header in GetOwner().GetToolWindow().GetCurrentResultSet().Items)
        {
            if (TextViewHelpers.GetWpfTextViewForItem(header.ProjectItem) != view)
            {
                continue;
            }

            if (view != null && header.Items != null && header.Items.Count > 0)
            {
                ApplyMarkers(header.Items, view);
            }

            break;
        }
    }

    /// <summary>
    /// Updates editor text markers in a particulate collection of nodes.
    /// </summary>
    internal void ApplyMarkers(ObservableCollection<SearchResultItem> items, IWpfTextView view)
    {
        // An empty list is rejected the same way as a null list or a null view.
        if (items == null || items.Count == 0 || view == null)
        {
            throw new ArgumentNullException();
        }

        List<SnapshotSpan> spans = new List<SnapshotSpan>();

        foreach (SearchResultItem item in items)
        {
            // The flag is set on every item, even when none of its matches end up marked.
            item.EditorColorMarkersAdded = true;

            for (int i = 0; i < item.Matches.Count; i++)
            {
                ResultTreeItem match = item.Matches[i];
                ITrackingPoint point = match.GetTrackingPoint();

                // A match is skipped when it has no tracking point, when its point is in another
                // buffer, or when it is excluded.
                if (point == null || point.TextBuffer != view.TextBuffer || match.IsFilteredOut || match.IsFilteredOutIndividually)
                {
                    continue;
                }

                string text = match.Text;

                // The span starts where the tracked point now falls in the current snapshot and
                // has the stored text's length, so edits made after the search move it.
                SnapshotPoint start = point.GetPoint(point.TextBuffer.CurrentSnapshot);

                if (start.Position + text.Length > start.Snapshot.Length)
                {
                    continue;
                }

                SnapshotSpan span = new SnapshotSpan(start, text.Length);

                // When the text at that spot no longer equals the match, the match is dropped so
                // changed text is not marked.
                if (!span.GetText().Equals(text))
                {
                    continue;
                }

                spans.Add(span);
            }
        }

        // All collected spans for the view are passed in one call, even when the list is empty.
        PackageServices.GetPackage().GetStringsReview().GetSecondaryData().AddMarker(spans, view);
    }

    /// <summary>
    /// Clears editor text markers in any added documents.
    /// </summary>
    internal void ClearAllMarkers()
    {
        // The flags on headers and items are reset so they agree with the tagger once every marker
        // is cleared.
        foreach (ResultHeader header in GetOwner().GetToolWindow().GetCurrentResultSet().Items)
        {
            header.EditorColorMarkersAdded = false;

            foreach (SearchResultItem item in header.Items)
            {
                item.EditorColorMarkersAdded = false;
            }
        }

        PackageServices.GetPackage().GetStringsReview().GetSecondaryData().ClearAllMarkers();
    }

    /// <summary>
    /// Clears editor text markers in a particulate document.
    /// </summary>
    internal void ClearMarkersForView(IWpfTextView view)
    {
        if (view == null)
        {
            throw new ArgumentNullException();
        }

        // Only the first header shown in this view has its flags reset. The tagger is cleared for
        // the view whether or not such a header exists.
        foreach (ResultHeader header in GetOwner().GetToolWindow().GetCurrentResultSet().Items)
        {
            if (TextViewHelpers.GetWpfTextViewForItem(header.ProjectItem) != view)
            {
                continue;
            }

            header.EditorColorMarkersAdded = false;

            foreach (SearchResultItem item in header.Items)
            {
                item.EditorColorMarkersAdded = false;
            }

            break;
        }

        PackageServices.GetPackage().GetStringsReview().GetSecondaryData().ClearMarkers(view);
    }

    /// <summary>
    /// Clears editor text markers in the active document.
    /// </summary>
    internal void ClearActiveDocumentMarkers()
    {
        EnvDTE.ProjectItem projectItem = null;

        try
        {
            // As in UpdateActiveDocumentMarkers, a missing document or project item is swallowed
            // and nothing is cleared.
            projectItem = PackageServices.GetDte().ActiveDocument.ProjectItem;
        }
        catch
        {
            // Don't log
        }

        if (projectItem != null)
        {
            IWpfTextView view = TextViewHelpers.GetWpfTextViewForItem(projectItem);

            if (view != null)
            {
                ClearMarkersForView(view);
            }
        }
    }

    /// <summary>
    /// Clears and updates editor text markers in a particulate document.
    /// </summary>
    internal void ResetMarkersForView(IWpfTextView view)
    {
        // Clearing first resets the flags and removes old spans before the current matches are
        // marked again.
        ClearMarkersForView(view);
        UpdateMarkersForView(view);
    }

    /// <summary>
    /// Clears and updates editor text markers in the active document.
    /// </summary>
    internal void ResetActiveDocumentMarkers()
    {
        ClearActiveDocumentMarkers();
        // false keeps the existing tracking points instead of tracking the match locations again.
        UpdateActiveDocumentMarkers(false);
    }

    #endregion
}
