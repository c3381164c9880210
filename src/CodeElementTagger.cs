/*
 * Keeps one set of editor spans for each kind of code element (class, private and public method,
 * constructor, property, region and attribute definitions) for a single WPF view, and hands them
 * out through GetSpansForKind translated to whichever snapshot is asked for. Tracking starts at
 * once if the view is visible, otherwise on its first aggregate focus, by subscribing to the
 * view's BufferMethodTracker. The first buffer change launches a full scan on a new thread, and
 * later search results start region or element workers or narrower rescans. MergeSpans adds new
 * spans to a stored set and raises TagsChanged for just those spans.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed partial class CodeElementTagger
{
	/// <summary>
	/// Held as the WPF view so the constructor can test VisualElement visibility; it also supplies
	/// the buffer for whole-document refreshes.
	/// </summary>
	private IWpfTextView view;

	private IClassificationType classDefType;

	private IClassificationType methodPrivateDefType;

	private IClassificationType methodPublicDefType;

	private IClassificationType constructorDefType;

	private IClassificationType propertyDefType;

	private IClassificationType regionDefType;

	private IClassificationType attributeType;

	private bool refreshing;

	/// <summary>
	/// Each span set starts empty and is replaced rather than changed in place whenever it is
	/// translated or merged.
	/// </summary>
	private NormalizedSnapshotSpanCollection classDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection methodPrivateDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection methodPublicDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection constructorDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection propertyDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection regionDefSpans = new NormalizedSnapshotSpanCollection();

	private NormalizedSnapshotSpanCollection attributeSpans = new NormalizedSnapshotSpanCollection();

	/// <summary>
	/// Per-view tracker fetched in StartTracking; it stays null until tracking has started.
	/// </summary>
	private BufferMethodTracker methodTracker;

	private List<CodeElementKind> memberKinds;

	/// <summary>
	/// Set by the first buffer change so that only that change triggers the full scan.
	/// </summary>
	private bool initialScanStarted;

	/// <summary>
	/// Backing delegate for TagsChanged, swapped atomically by AddTagsChanged and
	/// RemoveTagsChanged.
	/// </summary>
	private EventHandler<SnapshotSpanEventArgs> tagsChanged;

	public CodeElementTagger(ITextView textView, IClassificationTypeRegistryService registry)
	{
		try
		{
			this.view = (textView as IWpfTextView);
			// Each classification type is looked up by its registered name; a name the registry
			// does not know leaves that kind's type null.
			this.SetClassDefType(registry.GetClassificationType("CS14ClassDefClassification"));
			this.SetMethodPrivateDefType(registry.GetClassificationType("CS14MethodPrvDefClassification"));
			this.SetMethodPublicDefType(registry.GetClassificationType("CS14MethodPubDefClassification"));
			this.SetConstructorDefType(registry.GetClassificationType("CS14CtrDefClassification"));
			this.SetPropertyDefType(registry.GetClassificationType("CS14PropDefClassification"));
			this.SetRegionDefType(registry.GetClassificationType("CS14RegionDefClassification"));
			this.SetAttributeType(registry.GetClassificationType("CS14AttributeClassification"));
			this.memberKinds = new List<CodeElementKind>
			{
				CodeElementKind.Function,
				CodeElementKind.Constructor,
				CodeElementKind.Destructor,
				CodeElementKind.Property,
				CodeElementKind.Delegate,
				CodeElementKind.Event,
				CodeElementKind.Operator
			};
			// A visible view starts tracking now; a hidden one waits for its first aggregate
			// focus.
			if (this.view.VisualElement.IsVisible)
			{
				this.StartTracking();
			}
			else
			{
				((ITextView)this.view).GotAggregateFocus += this.OnGotAggregateFocus;
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	public IClassificationType GetClassDefType()
	{
		return this.classDefType;
	}

	public void SetClassDefType(IClassificationType value)
	{
		this.classDefType = value;
	}

	public IClassificationType GetMethodPrivateDefType()
	{
		return this.methodPrivateDefType;
	}

	public void SetMethodPrivateDefType(IClassificationType value)
	{
		this.methodPrivateDefType = value;
	}

	public IClassificationType GetMethodPublicDefType()
	{
		return this.methodPublicDefType;
	}

	public void SetMethodPublicDefType(IClassificationType value)
	{
		this.methodPublicDefType = value;
	}

	public IClassificationType GetConstructorDefType()
	{
		return this.constructorDefType;
	}

	public void SetConstructorDefType(IClassificationType value)
	{
		this.constructorDefType = value;
	}

	public IClassificationType GetPropertyDefType()
	{
		return this.propertyDefType;
	}

	public void SetPropertyDefType(IClassificationType value)
	{
		this.propertyDefType = value;
	}

	public IClassificationType GetRegionDefType()
	{
		return this.regionDefType;
	}

	public void SetRegionDefType(IClassificationType value)
	{
		this.regionDefType = value;
	}

	public IClassificationType GetAttributeType()
	{
		return this.attributeType;
	}

	public void SetAttributeType(IClassificationType value)
	{
		this.attributeType = value;
	}

	public bool IsRefreshing()
	{
		return this.refreshing;
	}

	public void SetRefreshing(bool value)
	{
		this.refreshing = value;
	}

	/// <summary>
	/// Returns the stored spans of one kind moved to the given snapshot, or null for a kind with no
	/// set here. The translated collection replaces the stored one, so a second call for the same
	/// snapshot does no translation.
	/// </summary>
	public NormalizedSnapshotSpanCollection GetSpansForKind(ITextSnapshot snapshot, TaggerKind kind)
	{
		switch (kind)
		{
			case TaggerKind.MethodPublicDefinition:
				return this.TranslateSpans(ref this.methodPublicDefSpans, snapshot);
			case TaggerKind.ConstructorDefinition:
				return this.TranslateSpans(ref this.constructorDefSpans, snapshot);
			case TaggerKind.PropertyDefinition:
				return this.TranslateSpans(ref this.propertyDefSpans, snapshot);
			case TaggerKind.ClassDefinition:
				return this.TranslateSpans(ref this.classDefSpans, snapshot);
			case TaggerKind.MethodPrivateDefinition:
				return this.TranslateSpans(ref this.methodPrivateDefSpans, snapshot);
			case TaggerKind.RegionDefinition:
				return this.TranslateSpans(ref this.regionDefSpans, snapshot);
			case TaggerKind.Attribute:
				return this.TranslateSpans(ref this.attributeSpans, snapshot);
			default:
				return null;
		}
	}

	private NormalizedSnapshotSpanCollection TranslateSpans(ref NormalizedSnapshotSpanCollection spans, ITextSnapshot snapshot)
	{
		// Only the first span's snapshot is checked, because a normalized collection holds spans
		// of a single snapshot. Example: spans on version 3 asked for on version 5 are translated
		// once and stored as version 5. An empty set is returned unchanged.
		if (spans.Count > 0 && spans[0].Snapshot != snapshot)
		{
			spans = new NormalizedSnapshotSpanCollection(this.TranslateAll(spans, snapshot));
		}
		return spans;
	}

	private IEnumerable<SnapshotSpan> TranslateAll(IEnumerable<SnapshotSpan> spans, ITextSnapshot snapshot)
	{
		// EdgeInclusive lets a span grow when text is typed at either of its edges.
		return from span in spans
		select span.TranslateTo(snapshot, SpanTrackingMode.EdgeInclusive);
	}

	private void OnGotAggregateFocus(object sender, EventArgs e)
	{
		try
		{
			((ITextView)this.view).GotAggregateFocus -= this.OnGotAggregateFocus;
			this.StartTracking();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Subscribes to the tracker's buffer changes and search results, clears its parser flag and
	/// marks this tagger as refreshing. It runs once, from the constructor or from the first focus.
	/// </summary>
	private void StartTracking()
	{
		this.methodTracker = ViewCacheAccessor.GetViewCache(this.view);
		this.methodTracker.AddChanged(new EventHandler(this.OnBufferChanged));
		this.methodTracker.CreateEventListener_TaggerIsStillNeeded(new EventHandler<SearchEventArgs>(this.OnSearchResults));
		this.methodTracker.SetParserFlag(false);
		this.SetRefreshing(true);
	}

	/// <summary>
	/// Turns one search result into work. Symbol tags and primary document spans each start a
	/// worker thread, and both threads share this one ChangeContext. References, labeled tags,
	/// secondary spans or labeled spans trigger a rescan of regions or elements. A null tags or
	/// document part is skipped.
	/// </summary>
	private void OnSearchResults(object sender, SearchEventArgs e)
	{
		ChangeContext context = new ChangeContext();
		context.owner = this;
		context.changeArgs = e;
		try
		{
			if (context.changeArgs.tags != null)
			{
				if (context.changeArgs.tags.Symbols.Count > 0)
				{
					AddedRegionsWorker addedRegionsWorker = new AddedRegionsWorker();
					addedRegionsWorker.context = context;
					addedRegionsWorker.worker = new Thread(new ThreadStart(addedRegionsWorker.Run));
					addedRegionsWorker.worker.Start();
				}
				if (context.changeArgs.tags.References.Count > 0 || context.changeArgs.tags.Labeled.Count > 0)
				{
					this.StartScan(ScanScope.Regions);
				}
			}
			if (context.changeArgs.document != null)
			{
				if (context.changeArgs.document.primarySpans.Count > 0)
				{
					AddedElementsWorker addedElementsWorker = new AddedElementsWorker();
					addedElementsWorker.context = context;
					addedElementsWorker.worker = new Thread(new ThreadStart(addedElementsWorker.Run));
					addedElementsWorker.worker.Start();
				}
				if (context.changeArgs.document.secondarySpans.Count > 0 || context.changeArgs.document.labeledSpans.Count > 0)
				{
					this.StartScan(ScanScope.Elements);
				}
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// The old set is translated to the snapshot before the new spans are added, because a
	/// normalized collection needs a single snapshot; normalizing then merges any overlaps.
	/// Listeners hear only about the new spans, and an empty list changes nothing.
	/// </summary>
	private void MergeSpans(List<SnapshotSpan> newSpans, ref NormalizedSnapshotSpanCollection target, ITextSnapshot snapshot)
	{
		if (newSpans.Count > 0)
		{
			List<SnapshotSpan> list = new List<SnapshotSpan>(this.TranslateAll(target, snapshot));
			list.AddRange(newSpans);
			target = new NormalizedSnapshotSpanCollection(list);
			this.RaiseTagsChanged(new NormalizedSnapshotSpanCollection(newSpans));
		}
	}

	private void OnBufferChanged(object sender, EventArgs e)
	{
		if (this.initialScanStarted)
		{
			return;
		}
		this.initialScanStarted = true;
		this.StartScan(ScanScope.All);
	}

	/// <summary>
	/// Runs one ScanWorker on a new thread for the given scope. If creating or starting the thread
	/// fails, the error is logged and no scan runs.
	/// </summary>
	private void StartScan(ScanScope kind)
	{
		ScanContext context = new ScanContext();
		context.owner = this;
		context.kind = kind;
		try
		{
			ScanWorker scanWorker = new ScanWorker();
			scanWorker.context = context;
			scanWorker.worker = new Thread(new ThreadStart(scanWorker.Run));
			scanWorker.worker.Start();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Lock-free subscribe: combine with the current delegate, and retry if another thread replaced
	/// the field in the meantime, so no handler is lost.
	/// </summary>
	public void AddTagsChanged(EventHandler<SnapshotSpanEventArgs> handler)
	{
		EventHandler<SnapshotSpanEventArgs> eventHandler = this.tagsChanged;
		EventHandler<SnapshotSpanEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler<SnapshotSpanEventArgs> value = (EventHandler<SnapshotSpanEventArgs>)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange<EventHandler<SnapshotSpanEventArgs>>(ref this.tagsChanged, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	/// <summary>
	/// Same compare-and-swap loop as AddTagsChanged, but using Delegate.Remove.
	/// </summary>
	public void RemoveTagsChanged(EventHandler<SnapshotSpanEventArgs> handler)
	{
		EventHandler<SnapshotSpanEventArgs> eventHandler = this.tagsChanged;
		EventHandler<SnapshotSpanEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler<SnapshotSpanEventArgs> value = (EventHandler<SnapshotSpanEventArgs>)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange<EventHandler<SnapshotSpanEventArgs>>(ref this.tagsChanged, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	private void RaiseTagsChanged(NormalizedSnapshotSpanCollection spans)
	{
		// The field is read once, so a concurrent unsubscribe cannot turn it null between the
		// check and the calls.
		EventHandler<SnapshotSpanEventArgs> eventHandler = this.tagsChanged;
		if (eventHandler == null)
		{
			return;
		}
		// One event is raised per span rather than one covering their union.
		foreach (SnapshotSpan span in spans)
		{
			eventHandler(this, new SnapshotSpanEventArgs(span));
		}
	}

	/// <summary>
	/// Reports a change over the whole current snapshot, from position 0 to its length, so that
	/// every tag is requested again.
	/// </summary>
	private void RaiseTagsChangedForAll()
	{
		EventHandler<SnapshotSpanEventArgs> eventHandler = this.tagsChanged;
		ITextSnapshot currentSnapshot = this.view.TextBuffer.CurrentSnapshot;
		if (eventHandler != null)
		{
			eventHandler(this, new SnapshotSpanEventArgs(new SnapshotSpan(new SnapshotPoint(currentSnapshot, 0), currentSnapshot.Length)));
		}
	}

	/// <summary>
	/// Carries one search result and its owning tagger to the worker threads started for it.
	/// </summary>
	private sealed class ChangeContext
	{
		public SearchEventArgs changeArgs;

		public CodeElementTagger owner;
	}

	private sealed partial class AddedRegionsWorker
	{
		public Thread worker;

		public ChangeContext context;
	}

	/// <summary>
	/// Tells a ScanWorker which scope to rescan and which tagger to report to.
	/// </summary>
	private sealed class ScanContext
	{
		public ScanScope kind;

		public CodeElementTagger owner;
	}

	private sealed partial class AddedElementsWorker
	{
		public Thread worker;

		public ChangeContext context;
	}

	private sealed partial class ScanWorker
	{
		public Thread worker;

		public ScanContext context;
	}
}
