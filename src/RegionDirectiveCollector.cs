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
    private List<TrackedSpanNode> sss;
    private List<TrackedSpanNode> headsp;
    private TrackedSpanNode head;
    private ITextSnapshot snap;

    public RegionDirectiveCollector(List<TrackedSpanNode> sss, List<TrackedSpanNode> headsp, ITextSnapshot snap)
        : base(SyntaxWalkerDepth.StructuredTrivia)
    {
        this.sss = sss;
        this.headsp = headsp;
        this.snap = snap;
    }

    public override void VisitRegionDirectiveTrivia(RegionDirectiveTriviaSyntax node)
    {
        try
        {
            TrackedSpanNode ss;
            // The region's name is the first leading trivia of the end-of-directive token; a
            // region with no name there is skipped.
            if (node.EndOfDirectiveToken.LeadingTrivia.Count > 0)
            {
                var main = node.EndOfDirectiveToken.LeadingTrivia[0];
                var text = main.ToString();
                var span = SpanExtensions.ToSpan(main.FullSpan);
                var startpos = node.FullSpan.Start;
                ss = new TrackedSpanNode(text, span, startpos, snap);
                // Top-level regions go into the root list and nested ones into the open region's
                // children; every region is also added to the flat list.
                var spl = (head == null ? sss : head.GetChildren());
                ss.SetParent(head);
                spl.Add(ss);
                headsp.Add(ss);
                // The new region becomes the head so regions opened before its endregion nest
                // under it.
                head = ss;
            }
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
        base.VisitRegionDirectiveTrivia(node);
    }
    public override void VisitEndRegionDirectiveTrivia(EndRegionDirectiveTriviaSyntax node)
    {
        try
        {
            // An unmatched endregion finds no open head and is ignored.
            if (head != null)
            {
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
