using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

internal partial class TokenFlagWalker
{
    /// <summary>
    /// Type text as written in the source (field type, return type, delegate type); set by the
    /// derived constructors, null when the declaration names none.
    /// </summary>
    protected string keyword;

    /// <summary>
    /// Set when an override modifier ("override", "Overrides") is among the declaration's tokens.
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Element with no name yet; derived constructors set name, span and text.
    /// </summary>
    protected TokenFlagWalker(SyntaxNode node, CodeModelContext parent, EditorDocumentBase document)
        : base(node, parent, document)
    {
    }

    /// <summary>
    /// Element named after its identifier, whose text starts as the bare name and whose element
    /// span is the given one.
    /// </summary>
    protected TokenFlagWalker(SyntaxNode node, string name, TextSpan span, CodeModelContext parent, EditorDocumentBase document)
        : base(node, parent, document)
    {
        SetName(name);
        SetText(name);
        SetElementSpan(span);
    }

    /// <summary>
    /// The type text of the declaration, empty when it names none.
    /// </summary>
    public string GetKeyword()
    {
        return keyword ?? string.Empty;
    }

    public void SetKeyword(string value)
    {
        keyword = value;
    }

    /// <summary>
    /// Whether the member overrides a base member; the code map shows it with its own icon.
    /// </summary>
    public bool IsOverride()
    {
        return IsEnabled();
    }

    /// <summary>
    /// Marks the flag when the value holds; a later token without it does not clear it.
    /// </summary>
    public void ApplyFlag(bool value)
    {
        if (value)
        {
            SetEnabled(true);
        }
    }

    protected override void ApplyModifierTokens(SyntaxTokenList tokens, System.Collections.Generic.Dictionary<string, ModifierKind> mapping)
    {
        base.ApplyModifierTokens(tokens, mapping);
        foreach (SyntaxToken token in tokens)
        {
            ModifierKind kind;
            if (mapping.TryGetValue(token.Text, out kind))
            {
                ApplyFlag(kind == ModifierKind.Override);
            }
        }
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
