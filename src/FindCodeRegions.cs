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
            CommentVisitor comments = new CommentVisitor();
            comments.Visit(root);
            regions.comments.AddRange(comments.GetComments());
            StringLiteralCollector strings = new StringLiteralCollector();
            strings.Visit(root);
            regions.strings.AddRange(strings.Expressions.Select(e => e.Span));
        }
        else if (ext == "vb")
        {
            SyntaxNode root = VB.VisualBasicSyntaxTree.ParseText(text).GetRoot();
            foreach (SyntaxTrivia trivia in root.DescendantTrivia(descendIntoTrivia: true))
            {
                VB.SyntaxKind kind = (VB.SyntaxKind)trivia.RawKind;
                if (kind == VB.SyntaxKind.CommentTrivia || kind == VB.SyntaxKind.DocumentationCommentTrivia)
                    regions.comments.Add(trivia.FullSpan);
            }
            InterpolatedStringCollector strings = new InterpolatedStringCollector();
            strings.Visit(root);
            regions.strings.AddRange(strings.Expressions.Select(e => e.Span));
        }
        return regions;
    }

    public List<TextSpan> GetComments()
    {
        return comments;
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
