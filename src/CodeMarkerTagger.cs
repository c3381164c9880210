using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Tagging;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Request marker tags for an editor.
/// </summary>
internal sealed partial class CodeMarkerTagger : ITagger<TextMarkerTag>
{
    /// <summary>
    /// Current highlighter.
    /// </summary>
    private MarkerSpansProvider highlighter;

    /// <summary>
    /// Editor changed tags event.
    /// </summary>
    private EventHandler<SnapshotSpanEventArgs> tagsChangedHandler;

    /// <summary>
    /// Ctor.
    /// </summary>
    public CodeMarkerTagger(ITextView textView, ITextSearchService textSearchService)
    {
        try
        {
            // Use a property of the editor (textView) to store the highlighter state.
            highlighter = textView.Properties.GetOrCreateSingletonProperty<MarkerSpansProvider>("CS14CodeMarkerPropertyKey", () => new MarkerSpansProvider(textView, textSearchService));
            if (highlighter != null)
            {
                // The handler is added to the shared provider and never removed here, so the
                // provider keeps this tagger alive as long as the view.
                highlighter.AddSpansChangedHandler(OnHighlightsChanged);
            }
            else
            {
                DebugLog.LogMessage("MarkerTagger constructor - _highlighter is null");
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Event handler dictating when the tagger updates.
    /// </summary>
    public event EventHandler<SnapshotSpanEventArgs> TagsChanged
    {
        add
        {
            // Lock-free add: the combined delegate is stored only if no other thread changed the
            // field meanwhile, otherwise the loop retries with the newer value.
            EventHandler<SnapshotSpanEventArgs> currentUpdateTask = tagsChangedHandler;
            EventHandler<SnapshotSpanEventArgs> originTask;
            do
            {
                originTask = currentUpdateTask;
                EventHandler<SnapshotSpanEventArgs> newUpdateTask = (EventHandler<SnapshotSpanEventArgs>)Delegate.Combine(originTask, value);
                currentUpdateTask = Interlocked.CompareExchange<EventHandler<SnapshotSpanEventArgs>>(ref tagsChangedHandler, newUpdateTask, originTask);
            }
            while (currentUpdateTask != originTask);
        }
        remove
        {
            EventHandler<SnapshotSpanEventArgs> currentUpdateTask = tagsChangedHandler;
            EventHandler<SnapshotSpanEventArgs> originTask;
            do
            {
                originTask = currentUpdateTask;
                EventHandler<SnapshotSpanEventArgs> newUpdateTask = (EventHandler<SnapshotSpanEventArgs>)Delegate.Remove(originTask, value);
                currentUpdateTask = Interlocked.CompareExchange<EventHandler<SnapshotSpanEventArgs>>(ref tagsChangedHandler, newUpdateTask, originTask);
            }
            while (currentUpdateTask != originTask);
        }
    }

    /// <summary>
    /// Called when the highlights change, emit when appropriate.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHighlightsChanged(object sender, SnapshotSpanEventArgs e)
    {
        // The field is read once into a local so a concurrent remove cannot null it between the
        // check and the call.
        EventHandler<SnapshotSpanEventArgs> tagsChanged = tagsChangedHandler;
        if (tagsChanged != null)
        {
            tagsChanged(this, e);
        }
    }

    /// <summary>
    /// Get the marker tags of one kind in a view.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    /// <param name="tokenType"></param>
    /// <returns></returns>
    private List<TagSpan<T>> GetTagsOfKind<T>(NormalizedSnapshotSpanCollection list, MarkerKind tokenType) where T : TextMarkerTag, new()
    {
        try
        {
            // Emit our marker tags.
            return TextViewHelpers.CreateTagSpans<T>(list, highlighter.GetSpanLists()[(int)tokenType]);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
        // Null, not an empty list, is returned on failure.
        return null;
    }
}
