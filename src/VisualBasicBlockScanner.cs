/*
 * Scans Visual Basic Roslyn syntax trees with a RegionDirectiveWalker and feeds the nodes it finds
 * into the base reconciler's lists. A full pass fills rootItems and allItems, then creates
 * tracking spans for every node against the same snapshot. An incremental pass fills addedItems
 * and unmatchedItems and returns the result of ReconcileItems. In both, the base method runs
 * before scanning.
 */
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;

using Microsoft.CodeAnalysis;

sealed class VisualBasicBlockScanner : SpanMatchReconciler
{
	public VisualBasicBlockScanner(List<TrackedSpanNode> dse,List<TrackedSpanNode> csdse) : base(dse,csdse)
	{
	}

	public override void ProcessSyntaxTree(SyntaxTree newTree, ITextSnapshot snapshot)
    {
        base.ProcessSyntaxTree(newTree,snapshot);
        ScanTree(newTree,rootItems,allItems, snapshot);

		// Tracking spans are created only after the whole scan, so every collected node gets its
		// spans from the same snapshot.
		foreach(TrackedSpanNode node in allItems)
		{
			node.CreateTrackingSpans(snapshot);
		}
    }

	public override SymbolGroups BeginUpdate(SyntaxTree newTree, 
		ITextSnapshot snapshot)
    {
        base.BeginUpdate(newTree, snapshot); 
        ScanTree(newTree,addedItems,unmatchedItems, snapshot);

        return ReconcileItems(snapshot);
    }

	private void ScanTree(SyntaxTree newTree, List<TrackedSpanNode> items, 
		List<TrackedSpanNode> otherItems, ITextSnapshot snapshot)
	{
        // A null tree leaves the lists as they are.
        if (newTree == null)
            return;

		try 
		{
			// The cast throws InvalidCastException if the tree is not Visual Basic. The empty
			// catch below swallows that and any walker failure, keeping whatever nodes were added
			// before the failure.
			var root = (Microsoft.CodeAnalysis.VisualBasic.Syntax.CompilationUnitSyntax)newTree.GetRoot();

			RegionDirectiveWalker walker = new RegionDirectiveWalker(items, otherItems, snapshot);

			if (walker != null)
				walker.Visit(root); 
		}
		catch
		{
		}
    }
}
