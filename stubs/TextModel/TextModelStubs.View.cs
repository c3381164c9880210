// Stand-in for the Visual Studio editor's text view (ITextView with its stream selection and
// caret), which Visual Studio creates for each open document. Only the test project compiles it,
// so the features that keep state per view (marker spans, scroll map slots) run on a buffer here.
// Members no caller needs throw NotSupportedException.
using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Projection;
using Microsoft.VisualStudio.Utilities;

namespace VsEditorTools.Stubs
{
    /// <summary>
    /// A view of one buffer with a property bag, a stream selection and a caret.
    /// </summary>
    internal sealed class StubTextView : ITextView
    {
        public StubTextView(ITextBuffer buffer)
        {
            TextBuffer = buffer;
            Properties = new PropertyCollection();
            Caret = new StubTextCaret(this);
            Selection = new StubTextSelection(this);
        }

        public PropertyCollection Properties { get; private set; }
        public ITextBuffer TextBuffer { get; private set; }
        public ITextSnapshot TextSnapshot { get { return TextBuffer.CurrentSnapshot; } }
        public ITextSnapshot VisualSnapshot { get { return TextBuffer.CurrentSnapshot; } }
        public ITextSelection Selection { get; private set; }
        public ITextCaret Caret { get; private set; }
        public bool IsClosed { get; private set; }

        public event EventHandler Closed;
        public event EventHandler GotAggregateFocus { add { } remove { } }
        public event EventHandler LostAggregateFocus { add { } remove { } }
        /// <summary>
        /// Never raised in this stub, unlike the editor's view, which raises LayoutChanged after
        /// each layout pass, so code waiting on it does not run here.
        /// </summary>
        public event EventHandler<TextViewLayoutChangedEventArgs> LayoutChanged { add { } remove { } }
        public event EventHandler<MouseHoverEventArgs> MouseHover { add { } remove { } }
        public event EventHandler ViewportHeightChanged { add { } remove { } }
        public event EventHandler ViewportLeftChanged { add { } remove { } }
        public event EventHandler ViewportWidthChanged { add { } remove { } }

        public void Close()
        {
            IsClosed = true;
            EventHandler handler = Closed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public IBufferGraph BufferGraph { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Always true here, while in the editor it is true only when the view or one of its
        /// adornments has keyboard focus.
        /// </summary>
        public bool HasAggregateFocus { get { return true; } }
        public bool InLayout { get { return false; } }
        public bool IsMouseOverViewOrAdornments { get { return false; } }
        public double LineHeight { get { throw new NotSupportedException(); } }
        public double MaxTextRightCoordinate { get { throw new NotSupportedException(); } }
        public IEditorOptions Options { get { throw new NotSupportedException(); } }
        public ITrackingSpan ProvisionalTextHighlight { get; set; }
        public ITextViewRoleSet Roles { get { throw new NotSupportedException(); } }
        public ITextDataModel TextDataModel { get { throw new NotSupportedException(); } }
        public ITextViewLineCollection TextViewLines { get { throw new NotSupportedException(); } }
        public ITextViewModel TextViewModel { get { throw new NotSupportedException(); } }
        public double ViewportBottom { get { throw new NotSupportedException(); } }
        public double ViewportHeight { get { throw new NotSupportedException(); } }
        public double ViewportLeft { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public double ViewportRight { get { throw new NotSupportedException(); } }
        public double ViewportTop { get { throw new NotSupportedException(); } }
        public double ViewportWidth { get { throw new NotSupportedException(); } }
        public IViewScroller ViewScroller { get { throw new NotSupportedException(); } }

        public void DisplayTextLineContainingBufferPosition(SnapshotPoint bufferPosition, double verticalDistance, ViewRelativePosition relativeTo)
        {
            throw new NotSupportedException();
        }

        public void DisplayTextLineContainingBufferPosition(SnapshotPoint bufferPosition, double verticalDistance, ViewRelativePosition relativeTo, double? viewportWidthOverride, double? viewportHeightOverride)
        {
            throw new NotSupportedException();
        }

        public SnapshotSpan GetTextElementSpan(SnapshotPoint point)
        {
            throw new NotSupportedException();
        }

        public ITextViewLine GetTextViewLineContainingBufferPosition(SnapshotPoint bufferPosition)
        {
            throw new NotSupportedException();
        }

        public void QueueSpaceReservationStackRefresh()
        {
        }
    }

    /// <summary>
    /// A stream selection between an anchor and an active point; selecting moves the caret to the
    /// active point, as the editor does.
    /// </summary>
    internal sealed class StubTextSelection : ITextSelection
    {
        private readonly StubTextView view;
        private VirtualSnapshotPoint anchor;
        private VirtualSnapshotPoint active;

        public StubTextSelection(StubTextView view)
        {
            this.view = view;
            anchor = active = new VirtualSnapshotPoint(view.TextSnapshot, 0);
        }

        public ITextView TextView { get { return view; } }
        public VirtualSnapshotPoint AnchorPoint { get { return Translate(anchor); } }
        public VirtualSnapshotPoint ActivePoint { get { return Translate(active); } }
        public bool IsReversed { get { return ActivePoint < AnchorPoint; } }
        public VirtualSnapshotPoint Start { get { return IsReversed ? ActivePoint : AnchorPoint; } }
        public VirtualSnapshotPoint End { get { return IsReversed ? AnchorPoint : ActivePoint; } }
        public bool IsEmpty { get { return AnchorPoint == ActivePoint; } }
        public VirtualSnapshotSpan StreamSelectionSpan { get { return new VirtualSnapshotSpan(Start, End); } }
        /// <summary>
        /// The setter is ignored and the mode stays Stream, so box selection cannot be set up here,
        /// unlike the editor's selection, which switches to box mode.
        /// </summary>
        public TextSelectionMode Mode { get { return TextSelectionMode.Stream; } set { } }
        public bool IsActive { get; set; }
        public bool ActivationTracksFocus { get; set; }

        public NormalizedSnapshotSpanCollection SelectedSpans
        {
            get { return new NormalizedSnapshotSpanCollection(new SnapshotSpan(Start.Position, End.Position)); }
        }

        public ReadOnlyCollection<VirtualSnapshotSpan> VirtualSelectedSpans
        {
            get { return new ReadOnlyCollection<VirtualSnapshotSpan>(new[] { StreamSelectionSpan }); }
        }

        public event EventHandler SelectionChanged;

        public void Select(SnapshotSpan selectionSpan, bool isReversed)
        {
            VirtualSnapshotPoint start = new VirtualSnapshotPoint(selectionSpan.Start);
            VirtualSnapshotPoint end = new VirtualSnapshotPoint(selectionSpan.End);
            Select(isReversed ? end : start, isReversed ? start : end);
        }

        public void Select(VirtualSnapshotPoint anchorPoint, VirtualSnapshotPoint activePoint)
        {
            anchor = anchorPoint;
            active = activePoint;
            view.Caret.MoveTo(activePoint);
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Clear()
        {
            Select(ActivePoint, ActivePoint);
        }

        public VirtualSnapshotSpan? GetSelectionOnTextViewLine(ITextViewLine line)
        {
            throw new NotSupportedException();
        }

        private VirtualSnapshotPoint Translate(VirtualSnapshotPoint point)
        {
            return point.TranslateTo(view.TextSnapshot);
        }
    }

    /// <summary>
    /// A caret at a buffer position that follows edits.
    /// </summary>
    internal sealed class StubTextCaret : ITextCaret
    {
        private readonly StubTextView view;
        private ITrackingPoint position;

        public StubTextCaret(StubTextView view)
        {
            this.view = view;
            position = view.TextSnapshot.CreateTrackingPoint(0, PointTrackingMode.Positive);
        }

        public CaretPosition Position
        {
            get
            {
                SnapshotPoint point = position.GetPoint(view.TextSnapshot);
                return new CaretPosition(new VirtualSnapshotPoint(point), null, PositionAffinity.Successor);
            }
        }

        /// <summary>
        /// Handlers are dropped and the event never fires, unlike the editor's caret, which raises
        /// PositionChanged whenever it moves, including the moves the Select calls here make.
        /// </summary>
        public event EventHandler<CaretPositionChangedEventArgs> PositionChanged { add { } remove { } }

        public CaretPosition MoveTo(SnapshotPoint bufferPosition)
        {
            position = bufferPosition.Snapshot.CreateTrackingPoint(bufferPosition.Position, PointTrackingMode.Positive);
            return Position;
        }

        /// <summary>
        /// Affinity and captureHorizontalPosition are ignored and Position always reports
        /// Successor, whereas the editor's caret keeps the affinity asked for.
        /// </summary>
        public CaretPosition MoveTo(SnapshotPoint bufferPosition, PositionAffinity caretAffinity)
        {
            return MoveTo(bufferPosition);
        }

        public CaretPosition MoveTo(SnapshotPoint bufferPosition, PositionAffinity caretAffinity, bool captureHorizontalPosition)
        {
            return MoveTo(bufferPosition);
        }

        /// <summary>
        /// Virtual spaces are dropped, so the caret lands at the end of the line's text and
        /// InVirtualSpace stays false, while the editor's caret can sit in virtual space when that
        /// option is on.
        /// </summary>
        public CaretPosition MoveTo(VirtualSnapshotPoint bufferPosition)
        {
            return MoveTo(bufferPosition.Position);
        }

        public CaretPosition MoveTo(VirtualSnapshotPoint bufferPosition, PositionAffinity caretAffinity)
        {
            return MoveTo(bufferPosition.Position);
        }

        public CaretPosition MoveTo(VirtualSnapshotPoint bufferPosition, PositionAffinity caretAffinity, bool captureHorizontalPosition)
        {
            return MoveTo(bufferPosition.Position);
        }

        public CaretPosition MoveTo(ITextViewLine textLine)
        {
            throw new NotSupportedException();
        }

        public CaretPosition MoveTo(ITextViewLine textLine, double xCoordinate)
        {
            throw new NotSupportedException();
        }

        public CaretPosition MoveTo(ITextViewLine textLine, double xCoordinate, bool captureHorizontalPosition)
        {
            throw new NotSupportedException();
        }

        public CaretPosition MoveToNextCaretPosition()
        {
            throw new NotSupportedException();
        }

        public CaretPosition MoveToPreferredCoordinates()
        {
            throw new NotSupportedException();
        }

        public CaretPosition MoveToPreviousCaretPosition()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing, whereas the editor's caret scrolls the view to bring itself into sight.
        /// </summary>
        public void EnsureVisible()
        {
        }

        public double Bottom { get { throw new NotSupportedException(); } }
        public ITextViewLine ContainingTextViewLine { get { throw new NotSupportedException(); } }
        public double Height { get { throw new NotSupportedException(); } }
        public bool InVirtualSpace { get { return false; } }
        public bool IsHidden { get; set; }
        public double Left { get { throw new NotSupportedException(); } }
        public bool OverwriteMode { get { return false; } }
        public double Right { get { throw new NotSupportedException(); } }
        public double Top { get { throw new NotSupportedException(); } }
        public double Width { get { throw new NotSupportedException(); } }
    }
}
