/*
 * Parses C# source text into a Roslyn syntax tree, walks its root with a StringLiteralCollector,
 * and stores the expressions it collects as this collector's nodes through SetNodes.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

internal sealed class CSharpSourceParser : SyntaxNodeCollector
{
    //-------------------------------------------------------------------
    public override bool ContainsNode(string fileData)
    {
        SyntaxTree tree = CSharpSyntaxTree.ParseText(fileData);
        if (tree != null)
        {
            CompilationUnitSyntax rootToken = (CompilationUnitSyntax)tree.GetRoot();
            StringLiteralCollector blockParser = new StringLiteralCollector();
            blockParser.Visit(rootToken);
            SetNodes(new List<SyntaxNode>(blockParser.Expressions));
        }
        // The result is true whenever a tree was produced, even when no expressions were
        // collected.
        return tree != null;
    }
}
