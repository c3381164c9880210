/*
 * Walks a C# syntax tree and gathers each interpolated string and each ordinary string literal
 * expression into Expressions, in visit order.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

internal sealed class StringLiteralCollector : CSharpSyntaxWalker
{
    public System.Collections.Generic.List<ExpressionSyntax> Expressions =
        new System.Collections.Generic.List<ExpressionSyntax>();

    public StringLiteralCollector()
        : base()
    {
    }

    public override void VisitInterpolatedStringExpression(InterpolatedStringExpressionSyntax node)
    {
        // The base visit is not called, so the walk does not descend into an interpolated string
        // and literals inside its holes are not collected.
        this.Expressions.Add(node);
    }

    public override void VisitLiteralExpression(LiteralExpressionSyntax node)
    {
        if ((int)node.Kind() == (int)SyntaxKind.StringLiteralExpression)
        {
            this.Expressions.Add(node);
        }
    }


}
