using Microsoft.VisualStudio.Text;
using System;
using System.Collections.Generic;

internal sealed partial class CodeElementTagger
{
	/// <summary>
	/// What a full scan rebuilds: the region spans, the code element spans, or both.
	/// </summary>
	private enum ScanScope
	{
		Regions,
		Elements,
		All
	}

	/// <summary>
	/// Spans of one pass over code elements, one list per element kind.
	/// </summary>
	private sealed class ElementSpans
	{
		public List<SnapshotSpan> classDef = new List<SnapshotSpan>();
		public List<SnapshotSpan> methodPrivateDef = new List<SnapshotSpan>();
		public List<SnapshotSpan> methodPublicDef = new List<SnapshotSpan>();
		public List<SnapshotSpan> constructorDef = new List<SnapshotSpan>();
		public List<SnapshotSpan> propertyDef = new List<SnapshotSpan>();
		public List<SnapshotSpan> attribute = new List<SnapshotSpan>();
	}

	private ITextSnapshot GetCurrentSnapshot()
	{
		return this.methodTracker.GetTextBuffer().CurrentSnapshot;
	}

	/// <summary>
	/// Rebuilds the span collections of the scope from the parsed model: regions from the flat
	/// region list, elements from the element tree. Listeners are not told here.
	/// </summary>
	private void ScanNow(ScanScope scope, ITextSnapshot snapshot)
	{
		if (scope != ScanScope.Elements)
		{
			List<SnapshotSpan> regions = new List<SnapshotSpan>();
			foreach (TrackedSpanNode region in this.methodTracker.GetPendingMarkers().ToArray())
			{
				AddRegionSpan(region, snapshot, regions);
			}
			lock (this)
			{
				this.regionDefSpans = new NormalizedSnapshotSpanCollection(regions);
			}
		}
		if (scope != ScanScope.Regions)
		{
			ElementSpans found = new ElementSpans();
			// Depth first through the members, so nested types and their members are found too.
			foreach (CodeModelElement element in this.methodTracker.GetAllNodes())
			{
				CollectElement(element, snapshot, found);
			}
			lock (this)
			{
				this.classDefSpans = new NormalizedSnapshotSpanCollection(found.classDef);
				this.methodPrivateDefSpans = new NormalizedSnapshotSpanCollection(found.methodPrivateDef);
				this.methodPublicDefSpans = new NormalizedSnapshotSpanCollection(found.methodPublicDef);
				this.constructorDefSpans = new NormalizedSnapshotSpanCollection(found.constructorDef);
				this.propertyDefSpans = new NormalizedSnapshotSpanCollection(found.propertyDef);
				this.attributeSpans = new NormalizedSnapshotSpanCollection(found.attribute);
			}
		}
	}

	/// <summary>
	/// Puts the element's name span into the list of its kind (types as classes; methods and
	/// operators public unless private; constructors and destructors; properties) and its
	/// attribute lists into the attribute spans. Other kinds add only their attributes.
	/// </summary>
	private void CollectElement(CodeModelElement element, ITextSnapshot snapshot, ElementSpans found)
	{
		List<SnapshotSpan> target = null;
		switch (element.GetKind())
		{
			case CodeElementKind.Class:
			case CodeElementKind.Struct:
			case CodeElementKind.Interface:
			case CodeElementKind.Enum:
			case CodeElementKind.Module:
				target = found.classDef;
				break;
			case CodeElementKind.Function:
			case CodeElementKind.Operator:
				target = element.GetAccess() == AccessModifier.Private ? found.methodPrivateDef : found.methodPublicDef;
				break;
			case CodeElementKind.Constructor:
			case CodeElementKind.Destructor:
				target = found.constructorDef;
				break;
			case CodeElementKind.Property:
				target = found.propertyDef;
				break;
		}
		if (target != null)
		{
			AddSpan(element.GetElementSpanAt(snapshot), snapshot, target);
		}
		foreach (SyntaxNodeSpan attributeList in element.GetChildren().ToArray())
		{
			AddSpan(attributeList.GetSpanForSnapshot(snapshot), snapshot, found.attribute);
		}
	}

	private void AddRegionSpan(TrackedSpanNode region, ITextSnapshot snapshot, List<SnapshotSpan> target)
	{
		AddSpan(region.GetSpanFor(snapshot), snapshot, target);
	}

	/// <summary>
	/// Empty spans and spans beyond the snapshot (from an older parse) are left out.
	/// </summary>
	private static void AddSpan(Span span, ITextSnapshot snapshot, List<SnapshotSpan> target)
	{
		if (span.Length > 0 && span.End <= snapshot.Length)
		{
			target.Add(new SnapshotSpan(snapshot, span));
		}
	}

	/// <summary>
	/// Runs a worker's job on the current snapshot; the worker thread has no caller to tell, so a
	/// failure is logged.
	/// </summary>
	private void RunOnCurrentSnapshot(Action<ITextSnapshot> job)
	{
		try
		{
			job(GetCurrentSnapshot());
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Adds the regions the last parse found new to the region spans; the list is flat, nested new
	/// regions stand in it too.
	/// </summary>
	private sealed partial class AddedRegionsWorker
	{
		public void Run()
		{
			CodeElementTagger owner = this.context.owner;
			owner.RunOnCurrentSnapshot(snapshot =>
			{
				List<SnapshotSpan> regions = new List<SnapshotSpan>();
				foreach (TrackedSpanNode region in this.context.changeArgs.tags.Symbols.ToArray())
				{
					owner.AddRegionSpan(region, snapshot, regions);
				}
				lock (owner)
				{
					owner.MergeSpans(regions, ref owner.regionDefSpans, snapshot);
				}
			});
		}
	}

	/// <summary>
	/// Adds the elements the last parse found new to the span collections of their kinds; the list
	/// is flat, the members of a new type stand in it too.
	/// </summary>
	private sealed partial class AddedElementsWorker
	{
		public void Run()
		{
			CodeElementTagger owner = this.context.owner;
			owner.RunOnCurrentSnapshot(snapshot =>
			{
				ElementSpans found = new ElementSpans();
				foreach (CodeModelElement element in this.context.changeArgs.document.primarySpans.ToArray())
				{
					owner.CollectElement(element, snapshot, found);
				}
				lock (owner)
				{
					owner.MergeSpans(found.classDef, ref owner.classDefSpans, snapshot);
					owner.MergeSpans(found.methodPrivateDef, ref owner.methodPrivateDefSpans, snapshot);
					owner.MergeSpans(found.methodPublicDef, ref owner.methodPublicDefSpans, snapshot);
					owner.MergeSpans(found.constructorDef, ref owner.constructorDefSpans, snapshot);
					owner.MergeSpans(found.propertyDef, ref owner.propertyDefSpans, snapshot);
					owner.MergeSpans(found.attribute, ref owner.attributeSpans, snapshot);
				}
			});
		}
	}

	/// <summary>
	/// Rebuilds the spans of its scope (after removals and renames, or on the first parse) and
	/// marks the whole buffer as changed.
	/// </summary>
	private sealed partial class ScanWorker
	{
		public void Run()
		{
			CodeElementTagger owner = this.context.owner;
			owner.RunOnCurrentSnapshot(snapshot =>
			{
				owner.ScanNow(this.context.kind, snapshot);
				owner.RaiseTagsChangedForAll();
			});
		}
	}
}
