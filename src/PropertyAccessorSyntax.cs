using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// A property's get or set accessor, named by its keyword ("get", "set"; "Get", "Set" in Visual
/// Basic), with the accessor's own modifiers and body.
/// </summary>
internal sealed class PropertyAccessorSyntax : TokenFlagWalker
{
    public PropertyAccessorSyntax(CS.AccessorDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, node.Keyword.Text, node.Keyword.Span,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.OpenBraceToken,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.CloseBraceToken,
            node.Modifiers, context, document)
    {
        SetKind(CodeElementKind.PropertyAccessor);
        // An accessor without its own modifier has the property's access.
        CodeModelElement property = context as CodeModelElement;
        if (property != null && node.Modifiers.Count == 0)
        {
            SetAccess(property.GetAccess());
        }
    }

    public PropertyAccessorSyntax(VB.AccessorBlockSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, node.AccessorStatement.DeclarationKeyword.Text, node.AccessorStatement.DeclarationKeyword.Span,
            node.AccessorStatement.FullSpan, node.EndBlockStatement.Span,
            node.AccessorStatement.Modifiers, context, document)
    {
        SetKind(CodeElementKind.PropertyAccessor);
        CodeModelElement property = context as CodeModelElement;
        if (property != null && node.AccessorStatement.Modifiers.Count == 0)
        {
            SetAccess(property.GetAccess());
        }
    }
}
