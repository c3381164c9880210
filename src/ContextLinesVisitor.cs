using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.VisualStudio.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// Syntax info for CSharp.
/// </summary>
internal sealed class ContextLinesVisitor : SpanMatchReconciler
{
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="rootList"></param>
    /// <param name="allList"></param>
    public ContextLinesVisitor(List<TrackedSpanNode> rootList, List<TrackedSpanNode> allList) : base(rootList, allList)
    {
    }

    /// <summary>
    /// Collect the items of this compilation unit.
    /// </summary>
    /// <param name="syntaxTree"></param>
    /// <param name="snapshot"></param>
    public override void ProcessSyntaxTree(Microsoft.CodeAnalysis.SyntaxTree syntaxTree, ITextSnapshot snapshot)
    {
        // The base processing runs first, then region directives are collected into the same lists
        // and every item gets tracking spans on this snapshot.
        base.ProcessSyntaxTree(syntaxTree, snapshot);
        CollectRegions(syntaxTree, rootItems, allItems, snapshot);
        // Add tracking spans.
        foreach (var item in allItems)
        {
            item.CreateTrackingSpans(snapshot);
        }
    }

    /// <summary>
    /// Collect the items of this compilation unit after a change and reconcile them.
    /// </summary>
    /// <param name="syntaxTree"></param>
    /// <param name="snapshot"></param>
    public override SymbolGroups BeginUpdate(Microsoft.CodeAnalysis.SyntaxTree syntaxTree, ITextSnapshot snapshot)
    {
        base.BeginUpdate(syntaxTree, snapshot);
        // After an edit, regions go into the added and unmatched lists, and the reconcile pairs
        // them with the old items.
        CollectRegions(syntaxTree, addedItems, unmatchedItems, snapshot);
        return ReconcileItems(snapshot);
    }

    /// <summary>
    /// Walk the syntax tree and collect the region items.
    /// </summary>
    /// <param name="syntaxTree"></param>
    /// <param name="rootList"></param>
    /// <param name="allList"></param>
    /// <param name="snapshot"></param>
    private void CollectRegions(Microsoft.CodeAnalysis.SyntaxTree syntaxTree, List<TrackedSpanNode> rootList, List<TrackedSpanNode> allList, ITextSnapshot snapshot)
    {
        if (syntaxTree != null)
        {
            try
            {
                // Get the root node.
                CompilationUnitSyntax root = (CompilationUnitSyntax)syntaxTree.GetRoot();
                RegionDirectiveCollector collector = new RegionDirectiveCollector(rootList, allList, snapshot);
                if (collector != null)
                {
                    collector.Visit(root);
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
    }
}
