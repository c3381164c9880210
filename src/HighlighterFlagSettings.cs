/*
 * Builds the code model entry for an operator member from Roslyn syntax. There is one constructor
 * each for C# operator declarations, C# conversion operators and Visual Basic operator blocks.
 * Each passes its base a name, the span of the token that names it, the body's delimiters where
 * present, the modifiers and the parameter list. It then marks the kind as Operator and composes
 * the display text from the base's name and label.
 */
using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// An operator: C# "operator +", a conversion ("implicit operator int") or a Visual Basic
/// "Operator +" block, labelled by its parameter types like a method.
/// </summary>
internal sealed class HighlighterFlagSettings : MemberSignature
{
    public HighlighterFlagSettings(CS.OperatorDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, "operator " + node.OperatorToken.Text, node.OperatorToken.Span,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.OpenBraceToken,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.CloseBraceToken,
            node.Modifiers, node.ParameterList, context, document)
    {
        SetKind(CodeElementKind.Operator);
        // The return type text is kept in keyword and placed before the name and label.
        keyword = node.ReturnType.ToString();
        SetText(string.Format("{0} {1}{2}", keyword, GetName(), GetLabel()));
    }

    public HighlighterFlagSettings(CS.ConversionOperatorDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, string.Format("{0} operator {1}", node.ImplicitOrExplicitKeyword.Text, node.Type), node.Type.Span,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.OpenBraceToken,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.CloseBraceToken,
            node.Modifiers, node.ParameterList, context, document)
    {
        SetKind(CodeElementKind.Operator);
        SetText(string.Format("{0}{1}", GetName(), GetLabel()));
    }

    public HighlighterFlagSettings(VB.OperatorBlockSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, "Operator " + node.OperatorStatement.OperatorToken.Text, node.OperatorStatement.OperatorToken.Span,
            node.OperatorStatement.FullSpan, node.EndOperatorStatement.Span,
            node.OperatorStatement.Modifiers, node.OperatorStatement.ParameterList, context, document)
    {
        SetKind(CodeElementKind.Operator);
        VB.SimpleAsClauseSyntax asClause = node.OperatorStatement.AsClause;
        // Without an As clause, keyword is not set here and the text gets no "As" suffix.
        if (asClause != null)
        {
            keyword = asClause.Type.ToString();
            SetText(string.Format("{0}{1} As {2}", GetName(), GetLabel(), keyword));
        }
        else
        {
            SetText(string.Format("{0}{1}", GetName(), GetLabel()));
        }
    }
}
