/*
 * Stores a syntax node list given by SetNodes and hands that same list back from CollectNodes,
 * null before any call.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

class SyntaxNodeCollector : LanguageSyntax
{
    List<SyntaxNode> nodes;

    public SyntaxNodeCollector()
    {
    }

    public List<SyntaxNode> CollectNodes()
    {
        return nodes;
    }

    public void SetNodes(List<SyntaxNode> value)
    {
        nodes = value;
    }

    public virtual bool ContainsNode(string name) { return false; }
}
