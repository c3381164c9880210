// Stand-in for the Visual Studio editor's text model: the buffer and its edits (see
// TextModelStubs.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace VsEditorTools.Stubs
{
    /// <summary>
    /// A buffer with a content type, a current snapshot and edits that make a new snapshot and
    /// raise Changing/Changed.
    /// </summary>
    internal sealed class StubTextBuffer : ITextBuffer
    {
        private StubTextVersion version;

        public StubTextBuffer(string text, string contentType)
        {
            Properties = new PropertyCollection();
            ContentType = new StubContentType(contentType);
            version = new StubTextVersion(this, 0, text.Length);
            CurrentSnapshot = new StubTextSnapshot(this, version, text);
        }

        public PropertyCollection Properties { get; private set; }
        public IContentType ContentType { get; private set; }
        public ITextSnapshot CurrentSnapshot { get; private set; }
        public bool EditInProgress { get; private set; }

        /// <summary>
        /// Subscribers to ReadOnlyRegionsChanged and ContentTypeChanged are dropped, so neither
        /// event is ever raised here, unlike the editor's buffer.
        /// </summary>
        public event EventHandler<SnapshotSpanEventArgs> ReadOnlyRegionsChanged { add { } remove { } }
        public event EventHandler<TextContentChangedEventArgs> Changed;
        public event EventHandler<TextContentChangedEventArgs> ChangedLowPriority;
        public event EventHandler<TextContentChangedEventArgs> ChangedHighPriority;
        public event EventHandler<TextContentChangingEventArgs> Changing;
        public event EventHandler PostChanged;
        public event EventHandler<ContentTypeChangedEventArgs> ContentTypeChanged { add { } remove { } }

        public ITextEdit CreateEdit()
        {
            // The editor's buffer throws InvalidOperationException when an edit is created while
            // another is still open, but this stub hands out any number of edits at once.
            return new StubTextEdit(this);
        }

        /// <summary>
        /// The options, reiteratedVersionNumber and editTag arguments are ignored, so each edit
        /// behaves like a plain CreateEdit().
        /// </summary>
        public ITextEdit CreateEdit(EditOptions options, int? reiteratedVersionNumber, object editTag)
        {
            return new StubTextEdit(this);
        }

        public IReadOnlyRegionEdit CreateReadOnlyRegionEdit()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Thread ownership is not kept: TakeThreadOwnership does nothing and CheckEditAccess is
        /// true on every thread, where the editor checks the owning thread.
        /// </summary>
        public void TakeThreadOwnership()
        {
        }

        public bool CheckEditAccess()
        {
            return true;
        }

        /// <summary>
        /// Only the property is swapped; unlike the editor, no new snapshot is made and
        /// ContentTypeChanged is not raised.
        /// </summary>
        public void ChangeContentType(IContentType newContentType, object editTag)
        {
            ContentType = newContentType;
        }

        public ITextSnapshot Insert(int position, string text)
        {
            return Replace(new Span(position, 0), text);
        }

        public ITextSnapshot Delete(Span deleteSpan)
        {
            return Replace(deleteSpan, string.Empty);
        }

        public ITextSnapshot Replace(Span replaceSpan, string replaceWith)
        {
            using (ITextEdit edit = CreateEdit())
            {
                edit.Replace(replaceSpan, replaceWith);
                return edit.Apply();
            }
        }

        public bool IsReadOnly(int position)
        {
            return false;
        }

        public bool IsReadOnly(int position, bool isEdit)
        {
            return false;
        }

        public bool IsReadOnly(Span span)
        {
            return false;
        }

        public bool IsReadOnly(Span span, bool isEdit)
        {
            return false;
        }

        public NormalizedSpanCollection GetReadOnlyExtents(Span span)
        {
            return new NormalizedSpanCollection();
        }

        /// <summary>
        /// Applies changes given in positions of the current snapshot; they must not overlap.
        /// </summary>
        internal ITextSnapshot ApplyChanges(List<StubTextChange> changes)
        {
            ITextSnapshot before = CurrentSnapshot;
            if (changes.Count == 0)
            {
                return before;
            }
            if (Changing != null)
            {
                // The editor lets a Changing handler cancel the edit by calling Cancel on the
                // arguments, but here the cancel action is empty and the result is never checked,
                // so the changes are always applied.
                Changing(this, new TextContentChangingEventArgs(before, null, delegate { }));
            }

            List<StubTextChange> ordered = changes.OrderBy(c => c.OldPosition).ToList();
            string text = before.GetText();
            // Applied from the end so earlier positions stay valid.
            for (int i = ordered.Count - 1; i >= 0; i--)
            {
                text = text.Remove(ordered[i].OldPosition, ordered[i].OldLength).Insert(ordered[i].OldPosition, ordered[i].NewText);
            }
            int delta = 0;
            foreach (StubTextChange change in ordered)
            {
                change.NewPosition = change.OldPosition + delta;
                delta += change.Delta;
            }

            version = version.CreateNext(new StubTextChangeCollection(ordered.Cast<ITextChange>().ToList()), text.Length);
            CurrentSnapshot = new StubTextSnapshot(this, version, text);

            // Changed arguments always carry EditOptions.None and a null edit tag, whatever the
            // edit was created with.
            TextContentChangedEventArgs args = new TextContentChangedEventArgs(before, CurrentSnapshot, EditOptions.None, null);
            if (ChangedHighPriority != null)
            {
                ChangedHighPriority(this, args);
            }
            if (Changed != null)
            {
                Changed(this, args);
            }
            if (ChangedLowPriority != null)
            {
                ChangedLowPriority(this, args);
            }
            if (PostChanged != null)
            {
                PostChanged(this, EventArgs.Empty);
            }
            return CurrentSnapshot;
        }
    }

    /// <summary>
    /// Collects changes against the buffer's snapshot at creation and applies them together.
    /// </summary>
    internal sealed class StubTextEdit : ITextEdit
    {
        private readonly StubTextBuffer buffer;
        private readonly List<StubTextChange> changes = new List<StubTextChange>();

        public StubTextEdit(StubTextBuffer buffer)
        {
            this.buffer = buffer;
            Snapshot = buffer.CurrentSnapshot;
        }

        public ITextSnapshot Snapshot { get; private set; }
        public bool Canceled { get; private set; }
        public bool HasEffectiveChanges { get { return changes.Count > 0; } }
        public bool HasFailedChanges { get { return false; } }

        public bool Insert(int position, string text)
        {
            return Replace(new Span(position, 0), text);
        }

        public bool Insert(int position, char[] characterBuffer, int startIndex, int length)
        {
            return Insert(position, new string(characterBuffer, startIndex, length));
        }

        public bool Delete(Span deleteSpan)
        {
            return Replace(deleteSpan, string.Empty);
        }

        public bool Delete(int startPosition, int charsToDelete)
        {
            return Delete(new Span(startPosition, charsToDelete));
        }

        public bool Replace(Span replaceSpan, string replaceWith)
        {
            // This always returns true, where the editor's edit returns false for a span in a
            // read-only region.
            changes.Add(new StubTextChange(replaceSpan.Start, Snapshot.GetText(replaceSpan), replaceWith ?? string.Empty));
            return true;
        }

        public bool Replace(int startPosition, int charsToReplace, string replaceWith)
        {
            return Replace(new Span(startPosition, charsToReplace), replaceWith);
        }

        public ITextSnapshot Apply()
        {
            // Apply can be called again here and would apply the same changes a second time, where
            // the editor's edit throws InvalidOperationException once Apply or Cancel has been
            // called.
            return Canceled ? buffer.CurrentSnapshot : buffer.ApplyChanges(changes);
        }

        public void Cancel()
        {
            Canceled = true;
        }

        public void Dispose()
        {
        }
    }
}
