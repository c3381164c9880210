/*
 * Parses Visual Basic source text, passes the root to an InterpolatedStringCollector and stores
 * that collector's Expressions as the node list through SetNodes. The return value reports only
 * whether a tree was produced.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System.Collections.Generic;

internal sealed class VisualBasicSyntaxChecker : SyntaxNodeCollector
{
    public override bool ContainsNode(string source)
    {
        var tree = Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(source);
        if (tree != null)
        {
            CompilationUnitSyntax root = (CompilationUnitSyntax)tree.GetRoot();

            var collector = new InterpolatedStringCollector();
            collector.Visit(root);

            this.SetNodes(new List<Microsoft.CodeAnalysis.SyntaxNode>(collector.Expressions));
        }

        return tree != null;
    }
}
