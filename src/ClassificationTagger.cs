/*
 * Supplies one classification type, picked by the tagger kind, from a CodeElementTagger that all
 * taggers on the same view share. It re-raises that tagger's change notifications as its own
 * TagsChanged event. The constructor picks the type and subscribes, OnProviderTagsChanged forwards
 * each change with this tagger as sender, and the custom event accessors keep the handler field
 * consistent when several threads subscribe at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

internal sealed partial class ClassificationTagger : ITagger<ClassificationTag>
{
	private CodeElementTagger classificationProvider;
	private TaggerKind classificationKind;
	private IClassificationType classificationType;
	private EventHandler<SnapshotSpanEventArgs> tagsChangedHandler;

	public ClassificationTagger(ITextView textView, IClassificationTypeRegistryService classificationRegistry, TaggerKind kind)
	{
		classificationKind = kind;

		try {
			// GetOrCreateSingletonProperty keys on the CodeElementTagger type, so every
			// ClassificationTagger on this view reuses the first instance created.
			classificationProvider = textView.Properties.GetOrCreateSingletonProperty<CodeElementTagger>
				(() => new CodeElementTagger(textView, classificationRegistry));

			// A kind not listed here leaves classificationType null.
			switch (classificationKind)
			{
				case TaggerKind.MethodPrivateDefinition:
					classificationType = classificationProvider.GetMethodPrivateDefType();
					break;

				case TaggerKind.MethodPublicDefinition:
					classificationType = classificationProvider.GetMethodPublicDefType();
					break;

				case TaggerKind.ConstructorDefinition:
					classificationType = classificationProvider.GetConstructorDefType();
					break;

				case TaggerKind.PropertyDefinition:
					classificationType = classificationProvider.GetPropertyDefType();
					break;

				case TaggerKind.RegionDefinition:
					classificationType = classificationProvider.GetRegionDefType();
					break;

				case TaggerKind.ClassDefinition:
					classificationType = classificationProvider.GetClassDefType();
					break;

				case TaggerKind.Attribute:
					classificationType = classificationProvider.GetAttributeType();
					break;
			}

			// Subscribing comes last, so an exception during creation or the type lookup skips it
			// and this tagger never raises TagsChanged.
			classificationProvider.AddTagsChanged(OnProviderTagsChanged);
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	private void OnProviderTagsChanged(System.Object sender, SnapshotSpanEventArgs args)
	{
		// Reading the field once into a local stops a concurrent unsubscribe from nulling it
		// between the check and the call.
		EventHandler<SnapshotSpanEventArgs> handler = tagsChangedHandler;
		if (handler != null) {
			handler(this, args);
		}
	}

	public event EventHandler<SnapshotSpanEventArgs> TagsChanged {
		add
		{
			// Lock-free subscribe: combine with the value read, and store only if the field still
			// holds that value. If another thread changed the field meanwhile, CompareExchange
			// returns the newer delegate and the loop retries with it.
			EventHandler<SnapshotSpanEventArgs> current = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> previous;
			do {
				previous = current;
				EventHandler<SnapshotSpanEventArgs> combined = (EventHandler<SnapshotSpanEventArgs>)Delegate.Combine(previous, value);
				current = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, combined, previous);
			}
			while ((System.Object)current != (System.Object)previous);
		}
		remove
		{
			// Same retry loop as add, removing instead of combining; removing a handler that was
			// never added leaves the delegate unchanged.
			EventHandler<SnapshotSpanEventArgs> current = tagsChangedHandler;
			EventHandler<SnapshotSpanEventArgs> previous;
			do {
				previous = current;
				EventHandler<SnapshotSpanEventArgs> reduced = (EventHandler<SnapshotSpanEventArgs>)Delegate.Remove(previous, value);
				current = System.Threading.Interlocked.CompareExchange(ref tagsChangedHandler, reduced, previous);
			}
			while ((System.Object)current != (System.Object)previous);
		}
	}
}
