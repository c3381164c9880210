/*
 * String helpers and conversions from Roslyn TextSpan to editor spans, plus three SnapshotSpan
 * adjusters that walk the snapshot backwards. The adjusters read text in chunks of
 * rgbDefaultHorzCharSize characters and scan each chunk from its last character, so only text near
 * the edge is fetched. ExtendToLineStart grows a span leftward, while the two trimmers shrink it
 * from the right and keep its start.
 */
using System;
using Microsoft.CodeAnalysis.Text;
using Microsoft.VisualStudio.Text;

static class SpanExtensions
{
    public static string OrIfBlank(this string text, string fallback)
    {
        // Null, empty and all-whitespace text yield the fallback; any other text comes back
        // unchanged.
        return string.IsNullOrWhiteSpace(text) ? fallback : text;
    }

    public static string ExpandTabs(this string text)
    {
        // Null stays null; each tab becomes whatever PackageServices.GetIndentText returns.
        return text?.Replace("\t", PackageServices.GetIndentText());
    }

    public static bool EqualsAny(this string text, params string[] candidates)
    {
        // Uses culture-sensitive, case-sensitive comparison.
        return EqualsAny(text, StringComparison.CurrentCulture, candidates);
    }

    public static bool EqualsAny(this string text, StringComparison comparison, params string[] candidates)
    {
        // An empty candidate list gives false; with any candidate, null text throws on Equals.
        foreach (string candidate in candidates)
            if (text.Equals(candidate, comparison))
                return true;
        return false;
    }

    public static Span ToSpan(this TextSpan span)
    {
        // Start and length carry over unchanged, since both are character offsets.
        return new Span(span.Start, span.Length);
    }

    public static SnapshotSpan ToSnapshotSpan(this TextSpan span, ITextSnapshot snapshot)
    {
        return new SnapshotSpan(snapshot, span.ToSpan());
    }

    /// <summary>
    /// Scans backwards in chunks of 20 chars to find how far the span can grow left over leading
    /// whitespace. On a newline it also takes the whitespace plus the line break itself, two chars
    /// for CRLF and one for LF. Example: "\r\n    x" with the span at x gives extension 6.
    /// </summary>
    public static SnapshotSpan ExtendToLineStart(this SnapshotSpan span)
    {
        ITextSnapshot snapshot = span.Snapshot;
        int whitespace = 0;
        const int rgbDefaultHorzCharSize = 20;
        int spanStart = span.Start.Position;
        int end = spanStart;
        int start = Math.Max(0, end - rgbDefaultHorzCharSize);
        // Ends after the chunk at offset 0 is read; a span starting at 0 skips the loop.
        while (end != 0 || start != end)
        {
            string text = snapshot.GetText(start, end - start);
            for (int index = text.Length - 1; index >= 0; index--)
            {
                char c = text[index];
                int extension = -1;
                if (c == '\n')
                    extension = whitespace + (start + index > 0 && snapshot[start + index - 1] == '\r' ? 2 : 1);
                else if (Char.IsWhiteSpace(c))
                    whitespace++;
                else
                    extension = whitespace;
                if (extension > -1)
                    return new SnapshotSpan(span.Snapshot, spanStart - extension, span.Length + extension);
            }
            end = start;
            start = Math.Max(0, end - rgbDefaultHorzCharSize);
        }
        // Reached only when nothing but whitespace precedes the span back to offset 0, so it is
        // left as is.
        return span;
    }

    public static SnapshotSpan TrimTrailingWhitespace(this SnapshotSpan span)
    {
        ITextSnapshot snapshot = span.Snapshot;
        int whitespace = 0;
        const int rgbDefaultHorzCharSize = 20;
        int end = span.End.Position;
        int start = span.Start.Position;
        int chunkStart = Math.Max(start, end - rgbDefaultHorzCharSize);
        // Runs until the chunk reaching start is scanned; an empty span never enters.
        while (end != start || chunkStart != start)
        {
            string text = snapshot.GetText(chunkStart, end - chunkStart);
            for (int index = text.Length - 1; index >= 0; index--)
            {
                char c = text[index];
                int trim = -1;
                if (c == '\n')
                    trim = whitespace;
                else if (!Char.IsWhiteSpace(c))
                    trim = whitespace;
                else
                    whitespace++;
                if (trim > -1)
                    return new SnapshotSpan(span.Snapshot, start, span.Length - trim);
            }
            end = chunkStart;
            chunkStart = Math.Max(start, end - rgbDefaultHorzCharSize);
        }
        // An all-whitespace span with no newline is returned unchanged, not emptied.
        return span;
    }

    public static SnapshotSpan TrimTrailingLineBreak(this SnapshotSpan span)
    {
        ITextSnapshot snapshot = span.Snapshot;
        int whitespace = 0;
        const int rgbDefaultHorzCharSize = 20;
        int end = span.End.Position;
        int start = span.Start.Position;
        int chunkStart = Math.Max(start, end - rgbDefaultHorzCharSize);
        while (end != start || chunkStart != start)
        {
            string text = snapshot.GetText(chunkStart, end - chunkStart);
            for (int index = text.Length - 1; index >= 0; index--)
            {
                char c = text[index];
                int trim = -1;
                if (c == '\n')
                    trim = whitespace + (chunkStart + index > start && snapshot[chunkStart + index - 1] == '\r' ? 2 : 1);
                else if (!Char.IsWhiteSpace(c))
                    trim = whitespace;
                else
                    whitespace++;
                if (trim > -1)
                    return new SnapshotSpan(span.Snapshot, start, span.Length - trim);
            }
            end = chunkStart;
            chunkStart = Math.Max(start, end - rgbDefaultHorzCharSize);
        }
        return span;
    }
}
