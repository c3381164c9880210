// Stand-in for the Visual Studio editor's text model (the implementations of ITextBuffer,
// ITextSnapshot, ITextSnapshotLine, ITrackingSpan, ITrackingPoint, ITextVersion and
// IContentType that Visual Studio hands to the extension). Only the test project compiles it, so
// the parser and the features' logic can run here: text, lines, positions, edits, and spans and
// points that follow edits. Members no caller needs throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace VsEditorTools.Stubs
{
    /// <summary>
    /// A content type known by its name ("CSharp", "Basic", "text").
    /// </summary>
    internal sealed class StubContentType : IContentType
    {
        public StubContentType(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; private set; }

        public string DisplayName { get { return TypeName; } }

        public IEnumerable<IContentType> BaseTypes { get { return Enumerable.Empty<IContentType>(); } }

        public bool IsOfType(string type)
        {
            return string.Equals(TypeName, type, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// One change of an edit, in the positions before (Old*) and after (New*) it.
    /// </summary>
    internal sealed class StubTextChange : ITextChange
    {
        public StubTextChange(int position, string oldText, string newText)
        {
            OldPosition = position;
            NewPosition = position;
            OldText = oldText;
            NewText = newText;
        }

        public Span OldSpan { get { return new Span(OldPosition, OldLength); } }
        public Span NewSpan { get { return new Span(NewPosition, NewLength); } }
        public int OldPosition { get; private set; }
        public int NewPosition { get; internal set; }
        public int Delta { get { return NewLength - OldLength; } }
        public int OldEnd { get { return OldPosition + OldLength; } }
        public int NewEnd { get { return NewPosition + NewLength; } }
        public string OldText { get; private set; }
        public string NewText { get; private set; }
        public int OldLength { get { return OldText.Length; } }
        public int NewLength { get { return NewText.Length; } }

        public int LineCountDelta
        {
            get { return NewText.Count(c => c == '\n') - OldText.Count(c => c == '\n'); }
        }
    }

    internal sealed class StubTextChangeCollection : Collection<ITextChange>, INormalizedTextChangeCollection
    {
        public StubTextChangeCollection(IList<ITextChange> changes) : base(changes)
        {
        }

        public bool IncludesLineChanges
        {
            get { return this.Any(c => c.LineCountDelta != 0); }
        }
    }

    /// <summary>
    /// A version of a buffer; Next and Changes lead to the following version once an edit is made.
    /// </summary>
    internal sealed class StubTextVersion : ITextVersion
    {
        public StubTextVersion(ITextBuffer buffer, int versionNumber, int length)
        {
            TextBuffer = buffer;
            VersionNumber = versionNumber;
            ReiteratedVersionNumber = versionNumber;
            Length = length;
        }

        public ITextVersion Next { get; private set; }
        public int Length { get; private set; }
        public INormalizedTextChangeCollection Changes { get; private set; }
        public ITextBuffer TextBuffer { get; private set; }
        public int VersionNumber { get; private set; }
        public int ReiteratedVersionNumber { get; private set; }

        internal StubTextVersion CreateNext(INormalizedTextChangeCollection changes, int length)
        {
            StubTextVersion next = new StubTextVersion(TextBuffer, VersionNumber + 1, length);
            Changes = changes;
            Next = next;
            return next;
        }

        public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode)
        {
            return new StubTrackingSpan(this, span, trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return new StubTrackingSpan(this, span, trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode)
        {
            return new StubTrackingSpan(this, new Span(start, length), trackingMode);
        }

        public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return new StubTrackingSpan(this, new Span(start, length), trackingMode);
        }

        public ITrackingSpan CreateCustomTrackingSpan(Span span, TrackingFidelityMode trackingFidelity, object customState, CustomTrackToVersion behavior)
        {
            throw new NotSupportedException();
        }

        public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode)
        {
            return new StubTrackingPoint(this, position, trackingMode);
        }

        public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode, TrackingFidelityMode trackingFidelity)
        {
            return new StubTrackingPoint(this, position, trackingMode);
        }
    }
}
