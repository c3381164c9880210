/*
 * Finds bookmark comments of the form "//BMK text" or "// BMK text" (with an apostrophe in place
 * of // for VB) in the view's current snapshot. For each one it stores the text after the marker,
 * paired with a tracking span over the comment start and the marker. FindComments clears the
 * results and then runs a whole-word search for "BMK". For each hit it checks the characters just
 * before it for the comment start, with either no space or exactly one space in between.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
#pragma warning disable 1591

/// <summary>
/// Finds the bookmark comments (BMK) of a view
/// </summary>
internal sealed class CommentFinder
{
    private readonly ITextView m_view;
    private readonly ITextSearchService m_TextSearchService;
    private readonly CodeContextKind m_kind;
    private Collection<TrackingSpanPair> m_results;

    public CommentFinder(ITextView view, ITextSearchService textSearchService, CodeContextKind kind)
    {
        m_view = view;
        m_TextSearchService = textSearchService;
        m_kind = kind;
        SetResults(new Collection<TrackingSpanPair>());
    }

    public Collection<TrackingSpanPair> GetResults()
    {
        return m_results;
    }

    public void SetResults(Collection<TrackingSpanPair> results)
    {
        m_results = results;
    }

    public void FindComments()
    {
        GetResults().Clear();
        // Records which of the two marker forms matched the current hit, for the line search
        // below.
        string marker = string.Empty;
        string commentStart = m_kind == CodeContextKind.VB ? "'" : "//";
        ITextSnapshot snapshot = m_view.TextBuffer.CurrentSnapshot;

        FindData findData = new FindData("BMK", snapshot, FindOptions.WholeWord, null);
        Collection<SnapshotSpan> found = m_TextSearchService.FindAll(findData);
        if (found.Count > 0)
        {
            foreach (SnapshotSpan span in found)
            {
                SnapshotSpan? comment = null;
                try
                {
                    // Widens the hit leftward by the comment start: a C# hit at position 10
                    // becomes a span starting at 8 that covers "//BMK". Too close to the buffer
                    // start, the constructor throws and comment stays null.
                    comment = new SnapshotSpan(span.Snapshot, span.Start.Position - commentStart.Length, span.Length + commentStart.Length);
                }
                catch { }
                if (comment.HasValue)
                {
                    if (!comment.Value.GetText().StartsWith(commentStart))
                    {
                        // allow a single space between the comment start and the marker
                        comment = null;
                        try
                        {
                            // Reaches one more character left, so a hit at 10 gives a span
                            // starting at 7 with length 6, covering "// BMK".
                            comment = new SnapshotSpan(span.Snapshot, span.Start.Position - commentStart.Length - 1, span.Length + commentStart.Length + 1);
                        }
                        catch { }
                        if (comment.HasValue)
                        {
                            if (!comment.Value.GetText().StartsWith(commentStart + " "))
                                comment = null;
                            else
                                marker = commentStart + " BMK";
                        }
                    }
                    else
                    {
                        marker = commentStart + "BMK";
                    }

                    if (comment.HasValue)
                    {
                        ITrackingSpan trackingSpan = snapshot.CreateTrackingSpan(comment.Value.Span, SpanTrackingMode.EdgeExclusive);
                        string lineText = snapshot.GetLineFromPosition(comment.Value.Span.Start).GetText();
                        int index = lineText.IndexOf(marker, StringComparison.CurrentCultureIgnoreCase);
                        index += marker.Length;
                        // A line that ends right at the marker yields no result, so a bare "//BMK"
                        // is not collected.
                        if (index >= 0 && lineText.Length >= index + 1)
                        {
                            string text = lineText.Substring(index);
                            GetResults().Add(new TrackingSpanPair(text.TrimStart(), trackingSpan));
                        }
                    }
                }
            }
        }
    }
}
