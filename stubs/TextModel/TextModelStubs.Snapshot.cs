// Stand-in for the Visual Studio editor's text model: snapshots, lines, tracking spans and points
// (see TextModelStubs.cs).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace VsEditorTools.Stubs
{
    /// <summary>
    /// The immutable text of one buffer version, split into lines at "\r\n", "\r" or "\n".
    /// </summary>
    internal sealed class StubTextSnapshot : ITextSnapshot
    {
        private readonly string text;
        private readonly List<int> lineStarts = new List<int>();

        public StubTextSnapshot(StubTextBuffer buffer, StubTextVersion version, string text)
        {
            TextBuffer = buffer;
            Version = version;
            this.text = text;
            lineStarts.Add(0);
            for (int i = 0; i < text.Length; i++)
            {
                // Only "\r\n", "\r" and "\n" end a line here, whereas the editor also breaks lines
                // at U+0085, U+2028 and U+2029, so text containing those has fewer lines in this
                // stub.
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                }
                if (text[i] == '\n' || text[i] == '\r')
                {
                    lineStarts.Add(i + 1);
                }
            }
        }

        public ITextBuffer TextBuffer { get; private set; }
        /// <summary>
        /// The content type is read from the buffer at the time of the call rather than fixed when
        /// the snapshot was made, so after ChangeContentType older snapshots report the new type as
        /// well.
        /// </summary>
        public IContentType ContentType { get { return TextBuffer.ContentType; } }
        public ITextVersion Version { get; private set; }
        public int Length { get { return text.Length; } }
        public int LineCount { get { return lineStarts.Count; } }
        public char this[int position] { get { return text[position]; } }

        public IEnumerable<ITextSnapshotLine> Lines
        {
            get
            {
                for (int i = 0; i < LineCount; i++)
                {
                    yield return GetLineFromLineNumber(i);
                }
            }
        }

        public string GetText()
        {
            return text;
        }

        public string GetText(Span span)
        {
            return text.Substring(span.Start, span.Length);
        }

        public string GetText(int startIndex, int length)
        {
            return text.Substring(startIndex, length);
        }

        public char[] ToCharArray(int startIndex, int length)
        {
            return text.ToCharArray(startIndex, length);
        }

        public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
        {
            text.CopyTo(sourceIndex, destination, destinationIndex, count);
        }

        public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode)
        {
            return Version.CreateTrackingPoint(position, trackingMode);
        }

        /// <summary>
        /// The fidelity argument is ignored here and in the CreateTrackingSpan overloads below, so
        /// every tracking point and span is created the same way.
        /// </summary>
        public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return Version.CreateTrackingPoint(position, trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode)
        {
            return Version.CreateTrackingSpan(span, trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return Version.CreateTrackingSpan(span, trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode)
        {
            return Version.CreateTrackingSpan(new Span(start, length), trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return Version.CreateTrackingSpan(new Span(start, length), trackingMode);
        }

        public ITextSnapshotLine GetLineFromLineNumber(int lineNumber)
        {
            if (lineNumber < 0 || lineNumber >= LineCount)
            {
                throw new ArgumentOutOfRangeException("lineNumber");
            }
            int start = lineStarts[lineNumber];
            int endIncludingBreak = lineNumber + 1 < LineCount ? lineStarts[lineNumber + 1] : text.Length;
            int end = endIncludingBreak;
            if (end > start && text[end - 1] == '\n')
            {
                end--;
            }
            if (end > start && text[end - 1] == '\r')
            {
                end--;
            }
            return new StubTextSnapshotLine(this, lineNumber, start, end, endIncludingBreak);
        }

        public ITextSnapshotLine GetLineFromPosition(int position)
        {
            return GetLineFromLineNumber(GetLineNumberFromPosition(position));
        }

        public int GetLineNumberFromPosition(int position)
        {
            if (position < 0 || position > text.Length)
            {
                throw new ArgumentOutOfRangeException("position");
            }
            int index = lineStarts.BinarySearch(position);
            return index >= 0 ? index : ~index - 1;
        }

        public void Write(TextWriter writer, Span span)
        {
            writer.Write(GetText(span));
        }

        public void Write(TextWriter writer)
        {
            writer.Write(text);
        }

        public override string ToString()
        {
            return text;
        }
    }

    internal sealed class StubTextSnapshotLine : ITextSnapshotLine
    {
        private readonly int start;
        private readonly int end;
        private readonly int endIncludingBreak;

        public StubTextSnapshotLine(ITextSnapshot snapshot, int lineNumber, int start, int end, int endIncludingBreak)
        {
            Snapshot = snapshot;
            LineNumber = lineNumber;
            this.start = start;
            this.end = end;
            this.endIncludingBreak = endIncludingBreak;
        }

        public ITextSnapshot Snapshot { get; private set; }
        public int LineNumber { get; private set; }
        public SnapshotSpan Extent { get { return new SnapshotSpan(Snapshot, Span.FromBounds(start, end)); } }
        public SnapshotSpan ExtentIncludingLineBreak { get { return new SnapshotSpan(Snapshot, Span.FromBounds(start, endIncludingBreak)); } }
        public SnapshotPoint Start { get { return new SnapshotPoint(Snapshot, start); } }
        public int Length { get { return end - start; } }
        public int LengthIncludingLineBreak { get { return endIncludingBreak - start; } }
        public SnapshotPoint End { get { return new SnapshotPoint(Snapshot, end); } }
        public SnapshotPoint EndIncludingLineBreak { get { return new SnapshotPoint(Snapshot, endIncludingBreak); } }
        public int LineBreakLength { get { return endIncludingBreak - end; } }

        public string GetText()
        {
            return Snapshot.GetText(Span.FromBounds(start, end));
        }

        public string GetTextIncludingLineBreak()
        {
            return Snapshot.GetText(Span.FromBounds(start, endIncludingBreak));
        }

        public string GetLineBreakText()
        {
            return Snapshot.GetText(Span.FromBounds(end, endIncludingBreak));
        }
    }

    /// <summary>
    /// A span that follows the edits made after the version it was created on.
    /// </summary>
    internal sealed class StubTrackingSpan : ITrackingSpan
    {
        private readonly ITextVersion version;
        private readonly Span span;

        public StubTrackingSpan(ITextVersion version, Span span, SpanTrackingMode trackingMode)
        {
            this.version = version;
            this.span = span;
            TrackingMode = trackingMode;
        }

        public ITextBuffer TextBuffer { get { return version.TextBuffer; } }
        public SpanTrackingMode TrackingMode { get; private set; }
        /// <summary>
        /// TrackingFidelity reports Forward whatever was asked for at creation, unlike the editor,
        /// which keeps the requested fidelity.
        /// </summary>
        public TrackingFidelityMode TrackingFidelity { get { return TrackingFidelityMode.Forward; } }

        public SnapshotSpan GetSpan(ITextSnapshot snapshot)
        {
            // The editor throws ArgumentException for a snapshot of another buffer, but this stub
            // does no such check and maps the span onto any snapshot by its version number.
            return new SnapshotSpan(snapshot, GetSpan(snapshot.Version));
        }

        public Span GetSpan(ITextVersion target)
        {
            if (target.VersionNumber >= version.VersionNumber)
            {
                return Tracking.TrackSpanForwardInTime(TrackingMode, span, version, target);
            }
            return Tracking.TrackSpanBackwardInTime(TrackingMode, span, version, target);
        }

        public string GetText(ITextSnapshot snapshot)
        {
            return GetSpan(snapshot).GetText();
        }

        public SnapshotPoint GetStartPoint(ITextSnapshot snapshot)
        {
            return GetSpan(snapshot).Start;
        }

        public SnapshotPoint GetEndPoint(ITextSnapshot snapshot)
        {
            return GetSpan(snapshot).End;
        }
    }

    /// <summary>
    /// A position that follows the edits made after the version it was created on.
    /// </summary>
    internal sealed class StubTrackingPoint : ITrackingPoint
    {
        private readonly ITextVersion version;
        private readonly int position;

        public StubTrackingPoint(ITextVersion version, int position, PointTrackingMode trackingMode)
        {
            this.version = version;
            this.position = position;
            TrackingMode = trackingMode;
        }

        public ITextBuffer TextBuffer { get { return version.TextBuffer; } }
        public PointTrackingMode TrackingMode { get; private set; }
        public TrackingFidelityMode TrackingFidelity { get { return TrackingFidelityMode.Forward; } }

        public SnapshotPoint GetPoint(ITextSnapshot snapshot)
        {
            // As with StubTrackingSpan, a snapshot from a different buffer is not rejected here,
            // unlike the editor's tracking point, which throws ArgumentException.
            return new SnapshotPoint(snapshot, GetPosition(snapshot.Version));
        }

        public int GetPosition(ITextSnapshot snapshot)
        {
            return GetPosition(snapshot.Version);
        }

        public int GetPosition(ITextVersion target)
        {
            if (target.VersionNumber >= version.VersionNumber)
            {
                return Tracking.TrackPositionForwardInTime(TrackingMode, position, version, target);
            }
            return Tracking.TrackPositionBackwardInTime(TrackingMode, position, version, target);
        }

        public char GetCharacter(ITextSnapshot snapshot)
        {
            return snapshot[GetPosition(snapshot.Version)];
        }
    }
}
