using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using CS = Microsoft.CodeAnalysis.CSharp;
using VB = Microsoft.CodeAnalysis.VisualBasic;

/// <summary>
/// Comment and string-literal spans of a C# or VB document, for the find options "Skip comments",
/// "Skip strings" and "Only strings". Other files have neither, so those options change nothing
/// there except "Only strings", which then finds nothing.
/// </summary>
internal sealed class FindCodeRegions
{
    private readonly List<TextSpan> comments = new List<TextSpan>();
    private readonly List<TextSpan> strings = new List<TextSpan>();

    private FindCodeRegions()
    {
    }

    /// <summary>
    /// Parses the text by its file extension ("cs" or "vb", without the dot).
    /// </summary>
    public static FindCodeRegions Parse(string text, string extension)
    {
        FindCodeRegions regions = new FindCodeRegions();
        string ext = (extension ?? string.Empty).TrimStart('.').ToLowerInvariant();
        if (ext == "cs")
        {
            SyntaxNode root = CS.CSharpSyntaxTree.ParseText(text).GetRoot();
            foreach (SyntaxTrivia trivia in root.DescendantTrivia(descendIntoTrivia: true))
            {
                switch ((CS.SyntaxKind)trivia.RawKind)
                {
                    case CS.SyntaxKind.SingleLineCommentTrivia:
                    case CS.SyntaxKind.MultiLineCommentTrivia:
                    case CS.SyntaxKind.SingleLineDocumentationCommentTrivia:
                    case CS.SyntaxKind.MultiLineDocumentationCommentTrivia:
                        regions.comments.Add(trivia.FullSpan);
                        break;
                }
            }
            foreach (SyntaxNode node in root.DescendantNodes())
            {
                CS.SyntaxKind kind = (CS.SyntaxKind)node.RawKind;
                if (kind == CS.SyntaxKind.StringLiteralExpression || kind == CS.SyntaxKind.CharacterLiteralExpression
                    || kind == CS.SyntaxKind.InterpolatedStringExpression)
                    regions.strings.Add(node.Span);
            }
        }
        else if (ext == "vb")
        {
            SyntaxNode root = VB.VisualBasicSyntaxTree.ParseText(text).GetRoot();
            foreach (SyntaxTrivia trivia in root.DescendantTrivia(descendIntoTrivia: true))
            {
                switch ((VB.SyntaxKind)trivia.RawKind)
                {
                    case VB.SyntaxKind.CommentTrivia:
                    case VB.SyntaxKind.DocumentationCommentTrivia:
                        regions.comments.Add(trivia.FullSpan);
                        break;
                }
            }
            foreach (SyntaxNode node in root.DescendantNodes())
            {
                VB.SyntaxKind kind = (VB.SyntaxKind)node.RawKind;
                if (kind == VB.SyntaxKind.StringLiteralExpression || kind == VB.SyntaxKind.CharacterLiteralExpression
                    || kind == VB.SyntaxKind.InterpolatedStringExpression)
                    regions.strings.Add(node.Span);
            }
        }
        return regions;
    }

    public bool IsInComment(int position)
    {
        return comments.Any(s => s.Contains(position));
    }

    public bool IsInString(int position)
    {
        return strings.Any(s => s.Contains(position));
    }

    /// <summary>
    /// The test the matcher applies to each match start: true passes the match over. Null when no
    /// option asks for a test.
    /// </summary>
    public Func<int, bool> CreateSkip(bool skipComments, bool skipStrings, bool onlyStrings)
    {
        if (!skipComments && !skipStrings && !onlyStrings)
            return null;
        return position =>
            (skipComments && IsInComment(position))
            || (skipStrings && IsInString(position))
            || (onlyStrings && !IsInString(position));
    }
}
