using System.Collections.Generic;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

/// <summary>
/// Code element that keeps its tokens and a label.
/// </summary>
internal class TokenizedCodeElement : TokenFlagWalker {
    private string _label;
    /// <summary>
    /// Filled by subclasses; the getter returns the live list, not a copy.
    /// </summary>
    protected List<StringPair> tokens = new List<StringPair>();

    /// <summary>
    /// One overload takes the delimiter tokens and the other their text spans, matching the two
    /// ways CodeModelElement sets a body span.
    /// </summary>
    public TokenizedCodeElement(SyntaxNode syntax, string name, TextSpan span, SyntaxToken? openToken, SyntaxToken? closeToken, SyntaxTokenList modifiers, CodeModelContext parent, EditorDocumentBase context)
        : base(syntax, name, span, openToken, closeToken, modifiers, parent, context) {
    }

    public TokenizedCodeElement(SyntaxNode syntax, string name, TextSpan span, TextSpan? openSpan, TextSpan? closeSpan, SyntaxTokenList modifiers, CodeModelContext parent, EditorDocumentBase context)
        : base(syntax, name, span, openSpan, closeSpan, modifiers, parent, context) {
    }

    public List<StringPair> GetTokens() {
        return tokens;
    }

    public string GetLabel() {
        return _label;
    }

    public void SetLabel(string value) {
        _label = value;
    }
}
