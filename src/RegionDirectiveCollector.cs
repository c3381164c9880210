/*
 * Walks a C# syntax tree and builds a tree of #region nodes. Each #region creates a
 * TrackedSpanNode, adds it to the current head's children (or to the roots when there is no head)
 * and to the flat list, then becomes the head. Each #endregion sets the head's end position and
 * moves the head up to its parent. Both lists come from the caller and are filled in place. An
 * #endregion with no open head is ignored.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.VisualStudio.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// Walks the syntax tree to collect the region structure.
/// </summary>
internal sealed class RegionDirectiveCollector : CSharpSyntaxWalker
{
    private List<TrackedSpanNode> rootRegions;
    private List<TrackedSpanNode> allRegions;
    private TrackedSpanNode head;
    private ITextSnapshot snapshot;

    public RegionDirectiveCollector(List<TrackedSpanNode> rootRegions, List<TrackedSpanNode> allRegions, ITextSnapshot snapshot)
        : base(SyntaxWalkerDepth.StructuredTrivia)
    {
        this.rootRegions = rootRegions;
        this.allRegions = allRegions;
        this.snapshot = snapshot;
    }

    public override void VisitRegionDirectiveTrivia(RegionDirectiveTriviaSyntax node)
    {
        try
        {
            TrackedSpanNode trackedRegion;
            // The region's text is the first leading trivia of the end-of-directive token, which
            // is the text after "#region". A directive without that trivia creates no node.
            if (node.EndOfDirectiveToken.LeadingTrivia.Count > 0)
            {
                var main = node.EndOfDirectiveToken.LeadingTrivia[0];
                var text = main.ToString();
                var span = SpanExtensions.ToSpan(main.FullSpan);
                // The start is the directive's full span start, which includes its leading trivia.
                var startpos = node.FullSpan.Start;
                trackedRegion = new TrackedSpanNode(text, span, startpos, snapshot);
                var siblings = (head == null ? rootRegions : head.GetChildren());
                trackedRegion.SetParent(head);
                siblings.Add(trackedRegion);
                allRegions.Add(trackedRegion);
                head = trackedRegion;
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
        // The base visit runs even when node creation failed and was logged.
        base.VisitRegionDirectiveTrivia(node);
    }
    public override void VisitEndRegionDirectiveTrivia(EndRegionDirectiveTriviaSyntax node)
    {
        try
        {
            if (head != null)
            {
                // The end is the end of the endregion keyword's full span, including its trailing
                // trivia.
                head.SetEndPosition(node.EndRegionKeyword.FullSpan.End);
                head = head.GetParent();
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
        base.VisitEndRegionDirectiveTrivia(node);
    }
}
