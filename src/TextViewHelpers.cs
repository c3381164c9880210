/*
 * Static helpers that find the WPF text view for a project item or the active document, read file
 * paths from buffers, build marker tag spans, and shape snapshot text for display by truncating it
 * and removing shared indentation. View lookup goes from a project item's first file name through
 * the shell's open-document check to an IVsTextView and then through the editor adapters to an
 * IWpfTextView, returning null when a step finds nothing. DedentText and DedentLines use
 * DedentCache for lazily created shared delegates and a DedentContext for the minimum indent of
 * one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// Helper routines for editor views, buffers and text.
/// </summary>
internal static partial class TextViewHelpers
{
    private static IVsTextView GetVsTextView(ProjectItem item)
    {
        string fileName = item.get_FileNames(0);
        IVsUIHierarchy hierarchy;
        uint itemId;
        IVsWindowFrame windowFrame;
        // Wraps the item's DTE as a service provider for the shell utility calls.
        System.IServiceProvider serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)item.DTE);
        if (VsShellUtilities.IsDocumentOpen(serviceProvider, fileName, Guid.Empty, out hierarchy, out itemId, out windowFrame))
        {
            return VsShellUtilities.GetTextView(windowFrame);
        }
        return null;
    }

    public static IWpfTextView GetWpfTextView2(IVsTextView textView)
    {
        if (textView == null)
        {
            return null;
        }
        return PackageServices.GetEditorAdaptersFactory().GetWpfTextView(textView);
    }

    public static IWpfTextView GetWpfTextViewForItem(ProjectItem item)
    {
        return GetWpfTextView2(GetVsTextView(item));
    }

    public static IWpfTextView GetActiveWpfTextView()
    {
        ProjectItem item = null;
        // Reading ProjectItem may throw; a failure leaves item null and ends in the logged null
        // return.
        if (PackageServices.GetDte().ActiveDocument != null)
        {
            try
            {
                item = PackageServices.GetDte().ActiveDocument.ProjectItem;
            }
            catch
            {
            }
        }

        IWpfTextView view = null;
        if (item != null)
        {
            view = GetWpfTextView2(GetVsTextView(item));
        }
        if (view == null)
        {
            DebugLog.LogMessage("Failed to retrieve active text view");
        }
        return view;
    }

    public static int CountLines(ITrackingSpan span)
    {
        string text = span.GetText(span.TextBuffer.CurrentSnapshot);
        if (text != null && text.Length > 0)
        {
            // Returns newline count plus one: "a\nb" gives 2, "a\n" also gives 2, and empty text
            // gives 0.
            return text.Split(new char[] { '\n' }).Length;
        }
        return 0;
    }

    public static bool SpanHasLineBreak(Span span, ITextBuffer buffer)
    {
        string text = buffer.CurrentSnapshot.GetText(span);
        if (text == null || text.Length <= 0)
        {
            return false;
        }
        return text.IndexOf('\n') > -1;
    }

    public static string GetFilePath(ITextBuffer buffer)
    {
        if (buffer == null)
        {
            return string.Empty;
        }

        ITextDocument document = null;
        try
        {
            // GetProperty throws when the buffer has no ITextDocument; that case returns an empty
            // string below.
            document = buffer.Properties.GetProperty<ITextDocument>(typeof(ITextDocument));
        }
        catch
        {
        }

        if (document == null)
        {
            return string.Empty;
        }
        return document.FilePath;
    }

    public static string GetFileName(ITextBuffer buffer)
    {
        if (buffer == null)
        {
            return string.Empty;
        }

        string filePath = GetFilePath(buffer);
        if (filePath.Length == 0)
        {
            return string.Empty;
        }
        return Path.GetFileName(filePath);
    }

    public static List<TagSpan<T>> CreateTagSpans<T>(NormalizedSnapshotSpanCollection spans, List<SnapshotSpan> markedSpans) where T : TextMarkerTag, new()
    {
        // Returns null when nothing is marked, but an empty list when marked spans exist and none
        // intersect.
        if (markedSpans == null || markedSpans.Count == 0)
        {
            return null;
        }

        List<TagSpan<T>> result = new List<TagSpan<T>>();
        List<SnapshotSpan> added = new List<SnapshotSpan>();
        try
        {
            foreach (SnapshotSpan span in spans)
            {
                if (span.IsEmpty)
                    continue;

                ITextSnapshot snapshot = span.Snapshot;
                foreach (SnapshotSpan markedSpan in markedSpans)
                {
                    // Each marked span is mapped onto the requested span's snapshot with
                    // edge-inclusive tracking, so spans from an older snapshot follow later edits.
                    SnapshotSpan translated = markedSpan.TranslateTo(snapshot, SpanTrackingMode.EdgeInclusive);
                    // The added list keeps a marked span that touches several requested spans from
                    // being tagged more than once.
                    if (!translated.IsEmpty && span.IntersectsWith(translated) && !added.Contains(translated))
                    {
                        TagSpan<T> tagSpan = null;
                        try
                        {
                            tagSpan = new TagSpan<T>(translated, new T());
                        }
                        catch
                        {
                        }

                        if (tagSpan != null)
                        {
                            added.Add(translated);
                            result.Add(tagSpan);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A failure partway through returns the tags built so far.
            DebugLog.LogException(ex);
        }
        return result;
    }

    public static int GetFirstNonWhitespacePosition(IWpfTextViewLine line, ITextSnapshot snapshot)
    {
        int start = line.Start.Position;
        string text = snapshot.GetText(start, line.Length);
        // For "    int x" the indent is 4 and the result is start + 4; a line of only whitespace
        // gives its end position.
        int indent = text.Length - text.TrimStart().Length;
        return start + indent;
    }

    public static SnapshotPoint GetLineStartPoint(IWpfTextViewLine line, ITextSnapshot snapshot)
    {
        int position = GetFirstNonWhitespacePosition(line, snapshot);
        return new SnapshotPoint(snapshot, position);
    }

    public static string GetTruncatedText(SnapshotSpan span)
    {
        string text = span.GetText();
        bool truncated = false;
        if (text.Length > 400)
        {
            // Text over 400 characters keeps its first 397, and "\r\n..." is appended after
            // dedenting.
            text = text.Substring(0, 397);
            truncated = true;
        }
        return DedentText(text) + (truncated ? "\r\n..." : string.Empty);
    }

    public static string TruncateFirstLine(string text, int maxLength)
    {
        string trimmed = text.TrimStart();
        // Trims leading whitespace, cuts to maxLength, then ends at the first '\r' and always
        // appends "...": "  abc\r\ndef" with maxLength 10 gives "abc...". A line break of only
        // '\n' does not end the result.
        string result = trimmed.Length < maxLength ? trimmed : trimmed.Substring(0, maxLength);
        int lineEnd = result.IndexOf('\r');
        if (lineEnd >= 0)
        {
            result = result.Substring(0, lineEnd);
        }
        return result + "...";
    }

    private static string DedentText(string text)
    {
        try
        {
            // Empty lines are dropped when splitting and whitespace-only lines after dedenting;
            // the trailing newline is removed, and any exception returns the input unchanged.
            string[] lines = TextHelpers.SplitLines(text, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder builder = new StringBuilder();
            string result;
            foreach (string line in DedentLines(lines))
            {
                if (line.Trim().Length > 0)
                {
                    builder.Append(line);
                    builder.Append('\n');
                }
            }

            result = builder.ToString();
            if (result.EndsWith("\n"))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }
        catch
        {
            return text;
        }
    }

    private static IEnumerable<string> DedentLines(IEnumerable<string> lines)
    {
        DedentContext context = new DedentContext();
        // Empty input returns before Min, which throws on an empty sequence.
        if (!lines.Any())
        {
            return Enumerable.Empty<string>();
        }

        // Delegates are created on first use and shared through DedentCache; the minimum is taken
        // over the lines the filter keeps, and the returned sequence is lazy until DedentText
        // enumerates it.
        context.minIndent = lines
            .Where(DedentCache.nonEmptyFilter ?? (DedentCache.nonEmptyFilter = new Func<string, bool>(DedentCache.instance.IsNonEmpty)))
            .Min(DedentCache.minIndentSelector ?? (DedentCache.minIndentSelector = new Func<string, int>(DedentCache.instance.GetIndent)));
        return lines
            .Select(DedentCache.trimSelector ?? (DedentCache.trimSelector = new Func<string, string>(DedentCache.instance.TrimLine)))
            .Select(new Func<string, string>(context.RemoveIndent));
    }

    public static ITrackingPoint GetLineTrackingPoint(IWpfTextView view, int lineNumber, int offset, PointTrackingMode trackingMode)
    {
        ITextSnapshot snapshot = view.TextBuffer.CurrentSnapshot;
        ITextSnapshotLine line = null;
        try
        {
            line = snapshot.GetLineFromLineNumber(lineNumber - 1);
        }
        catch
        {
        }

        if (line == null)
        {
            return null;
        }

        try
        {
            // The offset is added to the line start; a position outside the snapshot throws, is
            // logged, and null is returned.
            return snapshot.CreateTrackingPoint(line.Start.Position + offset, trackingMode);
        }
        catch (Exception ex)
        {
            DebugLog.LogException("GetTrackingPointForLine: Exception creating TrackingPoint", ex);
            return null;
        }
    }

    private sealed partial class DedentCache
    {
        /// <summary>
        /// Shared delegates assigned the first time DedentLines needs them and reused by later
        /// calls.
        /// </summary>
        public static Func<string, bool> nonEmptyFilter;
        public static Func<char, int> charCounter;
        public static Func<string, int> minIndentSelector;
        public static Func<string, string> trimSelector;
        public static readonly DedentCache instance = new DedentCache();
    }

    private sealed partial class DedentContext
    {
        /// <summary>
        /// Minimum indent for one DedentLines call, used by RemoveIndent on each line.
        /// </summary>
        public int minIndent;
    }
}
