/*
 * Models a C# destructor as a member signature whose name is the identifier with a tilde prefix,
 * so class Widget gives "~Widget". Its body is bounded by the block's braces, and both brace
 * tokens are null when there is no block body.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;

/// <summary>
/// C# destructor ("~Name()"): named with the tilde, its body between the braces.
/// </summary>
internal sealed class DestructorDeclarationItem : MemberSignature
{
    public DestructorDeclarationItem(DestructorDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document)
        : base(node, "~" + node.Identifier.Text, node.Identifier.Span,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.OpenBraceToken,
            node.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : node.Body.CloseBraceToken,
            node.Modifiers, node.ParameterList, context, document)
    {
        SetKind(CodeElementKind.Destructor);
        SetText(string.Format("{0}{1}", GetName(), GetLabel()));
    }
}
