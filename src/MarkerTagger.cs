/*
 * Base for marker taggers that share one spans provider of type T0 per view, stored under a
 * property key. Each instance forwards the provider's span changes as its own TagsChanged event.
 * Subclasses call GetMarkerTags to turn one of the provider's span lists into tag spans of a
 * chosen marker type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// A base class for taggers that read their marker spans from a per-view spans provider.
/// </summary>
internal abstract class MarkerTagger<T0> where T0 : ScrollMapBase
{
	private T0 spansProvider;
	private EventHandler<SnapshotSpanEventArgs> tagsChangedHandler;

	public MarkerTagger(ITextView textView, System.String propertyKey)
	{
		try {
			// Every tagger on the view that passes the same propertyKey shares one provider. The
			// first one builds it by reflection, which needs T0 to have a constructor taking just
			// the text view.
			SetSpansProvider(textView.Properties.GetOrCreateSingletonProperty<T0>
										(propertyKey, () => Activator.CreateInstance(typeof(T0), new Object[] { textView }) as T0));

			// When no provider is available, nothing is subscribed, so this tagger never raises
			// TagsChanged.
			if (GetSpansProvider() == null) {
				DebugLog.LogMessage("MarkerTagger constructor - markerSpansProvider is null");
			}
			else {
				GetSpansProvider().AddSpansChangedHandler(OnProviderTagsChanged);
			}

		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	protected T0 GetSpansProvider()
	{
		return spansProvider;
	}

	protected void SetSpansProvider(T0 provider)
	{
		this.spansProvider = provider;
	}

	public event EventHandler<SnapshotSpanEventArgs> TagsChanged {
		add {
			// Compare-and-swap retry loop, so concurrent subscribers don't overwrite each other's
			// handlers.
			EventHandler<SnapshotSpanEventArgs> current = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> previous;
			do {
				previous = current;
				EventHandler<SnapshotSpanEventArgs> combined = (EventHandler<SnapshotSpanEventArgs>)Delegate.Combine(previous, value);
				current = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, combined, previous);
			}
			while ((Object)current != (Object)previous);
		}
		remove {
			EventHandler<SnapshotSpanEventArgs> current = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> previous;
			do {
				previous = current;
				EventHandler<SnapshotSpanEventArgs> reduced = (EventHandler<SnapshotSpanEventArgs>)Delegate.Remove(previous, value);
				current = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, reduced, previous);
			}
			while ((Object)current != (Object)previous);
		}
	}

	private void OnProviderTagsChanged(System.Object sender, SnapshotSpanEventArgs args)
	{
		// The local copy guards against a concurrent removal between the null check and the call.
		EventHandler<SnapshotSpanEventArgs> handler = tagsChangedHandler;
		if (handler != null) {
			handler(this, args);
		}
	}

	/// <summary>
	/// Creates the marker tag spans of the given kind for the requested spans.
	/// </summary>
	/// <param name="spans"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	protected List<TagSpan<T>> GetMarkerTags<T>(NormalizedSnapshotSpanCollection spans, System.Int32 index) where T : TextMarkerTag, new()
	{
		try {
			// index selects one of the provider's span lists. An index out of range or a missing
			// provider throws; the exception is logged and the caller gets null rather than an
			// empty list.
			return TextViewHelpers.CreateTagSpans<T>(spans, GetSpansProvider().GetSpanLists()[index]);
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}

		return null;
	}
}
