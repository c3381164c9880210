/*
 * Merges a freshly parsed set of tracked span nodes into an existing tree, held as rootItems plus
 * the flat allItems, so that surviving nodes keep their identity. BeginUpdate resets addedItems
 * and unmatchedItems, and ReconcileItems reads unmatchedItems as the new nodes, so that list must
 * be filled between the two calls. ReconcileItems pairs each existing node with a new one, drops
 * unpaired old nodes, inserts unpaired new nodes and copies names and spans onto changed
 * survivors. FindDeepestItem then looks up nodes in the tree by position.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.VisualStudio.Text;

internal abstract class SpanMatchReconciler {
	public SpanMatchReconciler(List<TrackedSpanNode> rootItems, List<TrackedSpanNode> allItems) {
		this.rootItems = rootItems;
		this.allItems = allItems;
	}

	public virtual void ProcessSyntaxTree(SyntaxTree tree, ITextSnapshot current) { }
	public virtual SymbolGroups BeginUpdate(SyntaxTree tree, ITextSnapshot current) {
		this.addedItems = new List<TrackedSpanNode>();
		this.unmatchedItems = new List<TrackedSpanNode>();

		return null;
	}

	protected SymbolGroups ReconcileItems(ITextSnapshot current) {
		var itemsToRemove = new List<TrackedSpanNode>();
		var itemsToMove2 = new Dictionary<TrackedSpanNode, TrackedSpanNode>();
		var oldSpans = new List<Tuple<TrackedSpanNode, string>>();

		// For each existing node, the first still-unmatched new node that fits is paired with it
		// and leaves unmatchedItems, so each new node pairs at most once.
		foreach (var color in this.allItems) {
			bool doNotRemove = true;
			var colorTagTextSpan = color.GetEndSpanFor(current);
			var colorTextSpan = color.GetSpanFor(current);

			foreach (var todo in this.unmatchedItems) {
				var todoTagTextSpan = todo.GetEndSpanFor(current);

				// When neither node has an end span, they pair only on equal full spans, and a
				// differing name is queued as an update.
				if (colorTagTextSpan.IsEmpty && todoTagTextSpan.IsEmpty) {
					if (colorTextSpan == todo.GetSpanFor(current)) {
						if (!color.GetName().Equals(todo.GetName())) {
							//the names do not match, hence the old item has to be updated
							oldSpans.Add(new Tuple<TrackedSpanNode, string>(todo, color.GetName()));
						}
						// Removing from the list being enumerated works here only because the loop
						// breaks right after.
						this.unmatchedItems.Remove(todo);
						itemsToMove2.Add(todo, color);
						doNotRemove = false;
						break;
					}
				} else if (colorTagTextSpan == todoTagTextSpan) {
					if (color.GetName().Equals(todo.GetName())) {
						if (colorTextSpan != todo.GetSpanFor(current)) {
							//spans do not match, the old item has to be updated
							oldSpans.Add(new Tuple<TrackedSpanNode, string>(todo, color.GetName()));
						}
					} else {
						//the names do not match
						oldSpans.Add(new Tuple<TrackedSpanNode, string>(todo, color.GetName()));
					}
					this.unmatchedItems.Remove(todo);
					itemsToMove2.Add(todo, color);
					doNotRemove = false;
					break;
				}
			}
			// An existing node that no new node matched is dropped from its parent or from the
			// roots, and from allItems.
			if (doNotRemove) {
				itemsToRemove.Add(color);
			}
			DebugLog.DecreaseIndent();
		}

		{
			// What remains unmatched are the new nodes to insert; this copy is also returned as
			// the added group.
			var newTodos = new List<TrackedSpanNode>(this.unmatchedItems);

			foreach (var item in itemsToRemove) {
				if (item.GetParent() != null) {
					try {
						item.GetParent().GetChildren().Remove(item);
					} catch (Exception ex) {
						DebugLog.LogException(ex);
					}
				} else {
					this.rootItems.Remove(item);
				}
				this.allItems.Remove(item);
			}

			foreach (var item in newTodos) {
				item.CreateTrackingSpans(current);
				if (item.GetParent() == null) {
					this.rootItems.Add(item);
				} else {
					TrackedSpanNode newParent = item.GetParent();
					TrackedSpanNode oldParent = null;
					// itemsToMove2 maps each new node to its existing counterpart; a new child
					// whose new parent was paired is hung under that existing parent instead.
					if (itemsToMove2.TryGetValue(newParent, out oldParent)) {
						item.SetParent(oldParent);
						oldParent.GetChildren().Add(item);
					}
				}
				this.allItems.Add(item);
			}

			{
				var updatedItems = new List<Tuple<TrackedSpanNode, string>>();
				// Each pair is (new node, old name): the existing counterpart takes the new name
				// and span, and is reported together with its old name.
				foreach (Tuple<TrackedSpanNode, string> pair in oldSpans) {
					TrackedSpanNode updatedVersion = null;
					if (itemsToMove2.TryGetValue(pair.Item1, out updatedVersion)) {
						TrackedSpanNode source = pair.Item1;
						updatedVersion.SetName(source.GetName());
						updatedVersion.SetSpan(source.GetSpanFor(current), current);
						updatedItems.Add(new Tuple<TrackedSpanNode, string>(updatedVersion, pair.Item2));
					}
				}
				oldSpans.Clear();
				// The groups are the added new nodes, the removed old nodes, and the updated
				// existing nodes with their previous names.
				return new SymbolGroups(newTodos, itemsToRemove, updatedItems);
			}
		}
	}

	public TrackedSpanNode FindItemAtCaret(CodeModelElement element) {
		return this.FindDeepestItem(element.GetElementSpan().Start, element.GetContext().GetTextBuffer().CurrentSnapshot);
	}

	/// <summary>
	/// Descends from the roots, taking at each level the first sibling whose end span contains the
	/// position, then moving into its children, and returns the last match. Example: a root
	/// spanning 0 to 100 with children at 10 to 40 and 45 to 90 returns the 45 to 90 child for
	/// position 50 if none of that child's own children contain 50. Span.Contains excludes the end.
	/// </summary>
	public TrackedSpanNode FindDeepestItem(int position, ITextSnapshot current) {
		if (this.rootItems.Count == 0) {
			return null;
		}
		TrackedSpanNode currentMarker = null;
		var markers = this.rootItems;
		int i = 0;
		var marker = markers[i];
		while (marker != null) {
			if (marker.GetEndSpanFor(current).Contains(position)) {
				currentMarker = marker;
				if (marker.GetChildren().Count > 0) {
					markers = marker.GetChildren();
					i = 0;
					marker = markers[i];
				} else {
					marker = null;
				}
			} else if (i < markers.Count - 1) {
				i++;
				marker = markers[i];
			} else {
				marker = null;
			}
		}
		return currentMarker;
	}

	public void PrintTree(ITextSnapshot current) {
		DebugLog.LogMessageAt(LogLevel.PrintTags, "PrintOut");
		foreach (TrackedSpanNode root in this.rootItems) {
			this.IterateMarkers(root, current);
		}
	}

	private void IterateMarkers(TrackedSpanNode marker, ITextSnapshot current) {
		DebugLog.LogFormat(LogLevel.PrintTags, "Name: '{0}', Text:", new object[] { marker.GetName() });
		DebugLog.LogMessage(new SnapshotSpan(current, marker.GetEndSpanFor(current)).GetText());
		DebugLog.IncreaseIndent();

		foreach (var child in marker.GetChildren()) {
			this.IterateMarkers(child, current);
		}
		DebugLog.DecreaseIndent();
	}
	#region Data
	protected List<TrackedSpanNode> rootItems;
	protected List<TrackedSpanNode> allItems;
	protected List<TrackedSpanNode> addedItems;
	protected List<TrackedSpanNode> unmatchedItems;
	#endregion
}
