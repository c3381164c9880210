/*
 * Tracks the editor selection for a classification tagger and tells the editor which range to
 * repaint when the selection changes. Selection events are hooked as soon as the view is visible,
 * or else on its first focus. An options handler clears the selection and re-reads the setting
 * that switches the feature off. On each change, the previous spans are moved to the current
 * snapshot and unioned with the new selection. The whole union range is then announced through
 * TagsChanged, so both the old and the new highlight get repainted.
 */
using SyvoRix.CodeSMART.Features.EVE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class SelectionHighlightTagger : ITagger<ClassificationTag>
{
	private ITextView textView;

	private IClassificationType classificationType;

	/// <summary>
	/// Holds the last reported selection, so the next change can include text that is no longer
	/// selected in the repaint range.
	/// </summary>
	private NormalizedSnapshotSpanCollection highlightedSpans;

	/// <summary>
	/// True when the bold selection setting is off; selection changes are then ignored and
	/// highlightedSpans keeps its old value.
	/// </summary>
	private bool suppressHighlight;

	private EventHandler<SnapshotSpanEventArgs> tagsChangedHandler;

	public SelectionHighlightTagger(IWpfTextView view, IClassificationType classificationType)
	{
		// With a null view, all fields stay null and nothing is subscribed.
		if (view == null)
		{
			return;
		}
		textView = view;
		this.classificationType = classificationType;
		highlightedSpans = new NormalizedSnapshotSpanCollection();
		suppressHighlight = !Settings.Default.EVE_BoldTextSelection;
		// An already visible view is hooked at once; otherwise hooking waits for the first focus,
		// after which OnViewFocused detaches itself.
		if (view.VisualElement.IsVisible)
		{
			OnViewFocused(view, null);
		}
		else
		{
			view.GotAggregateFocus += OnViewFocused;
		}
		PackageServices.GetPackage().CsOptionsChanged += OnOptionsChanged;
	}

	private void OnOptionsChanged(object sender, EventArgs e)
	{
		try
		{
			// The selection is cleared before the setting is re-read, and any exception from
			// either step is ignored.
			textView.Selection.Clear();
			suppressHighlight = !Settings.Default.EVE_BoldTextSelection;
		}
		catch
		{
		}
	}

	protected void RaiseTagsChanged(SnapshotSpan span)
	{
		EventHandler<SnapshotSpanEventArgs> eventHandler = tagsChangedHandler;
		if (eventHandler != null)
		{
			eventHandler(this, new SnapshotSpanEventArgs(span));
		}
	}

	private void OnSelectionChanged(object sender, EventArgs e)
	{
		try
		{
			if (!suppressHighlight)
			{
				ITextSnapshot snapshot = textView.TextSnapshot;
				if (highlightedSpans.Count > 0)
				{
					// Spans from an older snapshot are translated forward, edge-inclusive, so the
					// union compares positions within a single snapshot.
					if (highlightedSpans[0].Snapshot != snapshot)
					{
						highlightedSpans = new NormalizedSnapshotSpanCollection(highlightedSpans.Select((SnapshotSpan span) => span.TranslateTo(snapshot, SpanTrackingMode.EdgeInclusive)));
					}
				}
				NormalizedSnapshotSpanCollection normalizedSnapshotSpanCollection = NormalizedSnapshotSpanCollection.Union(highlightedSpans, textView.Selection.SelectedSpans);
				if (normalizedSnapshotSpanCollection.Count != 0)
				{
					highlightedSpans = textView.Selection.SelectedSpans;
					// Example: an old selection of 10–20 and a new one of 40–50 give a two-span
					// union, so the raised span runs from 10 to 50 and covers both.
					RaiseTagsChanged(new SnapshotSpan(normalizedSnapshotSpanCollection[0].Start, normalizedSnapshotSpanCollection[normalizedSnapshotSpanCollection.Count - 1].End));
				}
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	private void OnViewFocused(object sender, EventArgs e)
	{
		try
		{
			// When Selection is null, the focus handler stays attached and tries again on the next
			// focus.
			if (textView.Selection != null)
			{
				textView.Selection.SelectionChanged += OnSelectionChanged;
				textView.GotAggregateFocus -= OnViewFocused;
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	public event EventHandler<SnapshotSpanEventArgs> TagsChanged
	{
		add
		{
			EventHandler<SnapshotSpanEventArgs> eventHandler = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler<SnapshotSpanEventArgs> value2 = (EventHandler<SnapshotSpanEventArgs>)Delegate.Combine(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}
		remove
		{
			EventHandler<SnapshotSpanEventArgs> eventHandler = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler<SnapshotSpanEventArgs> value2 = (EventHandler<SnapshotSpanEventArgs>)Delegate.Remove(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}
	}
}
