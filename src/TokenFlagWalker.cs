/*
 * Adds two constructors that first run the shared node-based constructor, then apply the element's
 * modifier tokens and set its body span from the opening and closing delimiters. The token-based
 * form uses the C# modifier map and the TextSpan-based form uses the Visual Basic map. Both pass
 * their nullable delimiters on to SetBodySpanFromTextSpans.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

internal partial class TokenFlagWalker : CodeModelElement, IEnabledFlag
{
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public TokenFlagWalker(SyntaxNode node, string name, TextSpan span, SyntaxToken? openToken, SyntaxToken? closeToken, SyntaxTokenList modifiers, CodeModelContext parent, EditorDocumentBase document)
        : this(node, name, span, parent, document)
    {
        // This runs after the chained constructor, so the element's name, span, parent and
        // document are already set when the modifiers are applied.
        ApplyModifierTokens(modifiers, CodeModelElement.CSharpModifierMap);
        SetBodySpanFromTextSpans(openToken, closeToken);
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public TokenFlagWalker(SyntaxNode node, string name, TextSpan span, TextSpan? openSpan, TextSpan? closeSpan, SyntaxTokenList modifiers, CodeModelContext parent, EditorDocumentBase document)
        : this(node, name, span, parent, document)
    {
        ApplyModifierTokens(modifiers, CodeModelElement.VisualBasicModifierMap);
        SetBodySpanFromTextSpans(openSpan, closeSpan);
    }
}
