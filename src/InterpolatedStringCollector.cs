/*
 * Walks a Visual Basic syntax tree and records every interpolated string expression and every
 * plain string literal into Expressions, in visit order.
 */
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using Microsoft.CodeAnalysis;

using System.Collections.Generic;
#pragma warning disable 1591

internal sealed class InterpolatedStringCollector : Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxWalker
{
    public List<ExpressionSyntax> Expressions = new List<ExpressionSyntax>();

    public InterpolatedStringCollector()
        : base(SyntaxWalkerDepth.Node)
    {
    }

    public override void VisitInterpolatedStringExpression(InterpolatedStringExpressionSyntax node)
    {
        // Base is not called, so nothing inside an interpolated string is visited further,
        // including literals within its interpolations.
        Expressions.Add(node);
    }

    public override void VisitLiteralExpression(LiteralExpressionSyntax node)
    {
        if (node.Kind() == SyntaxKind.StringLiteralExpression)
        {
            Expressions.Add(node);
        }
    }
}
