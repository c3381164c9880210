/*
 * Declares a syntax source that lists Roslyn nodes and tests for a named one.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

internal interface LanguageSyntax
{
    List<SyntaxNode> CollectNodes();

    bool ContainsNode(string name);
}
