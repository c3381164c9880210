using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;

sealed class CommentVisitor : CSharpSyntaxWalker 
{
    private readonly List<TextSpan> comments = new List<TextSpan>();

    /// <summary>
    /// Trivia depth makes the walker visit trivia as well as nodes.
    /// </summary>
    public CommentVisitor() : base(SyntaxWalkerDepth.Trivia)
    { }

    /// <summary>
    /// The spans of the comments visited so far, in text order.
    /// </summary>
    public List<TextSpan> GetComments()
    {
        return comments;
    }

    /// <summary>
    /// Comments are trivia, not nodes, so they are picked up here; documentation comments count as
    /// comments too.
    /// </summary>
    public override void VisitTrivia( SyntaxTrivia trivia ) 
    {
        switch ( trivia.Kind() ) 
        {
            case SyntaxKind.SingleLineCommentTrivia:
            case SyntaxKind.SingleLineDocumentationCommentTrivia: {
                DebugLog.LogFormat("SL comment: {0}", trivia.ToFullString());
                comments.Add(trivia.FullSpan);
            }
            break;

            case SyntaxKind.MultiLineCommentTrivia:
            case SyntaxKind.MultiLineDocumentationCommentTrivia: {
                DebugLog.LogFormat("ML comment: {0}", trivia.ToFullString());
                comments.Add(trivia.FullSpan);
            }
            break;
        }

        base.VisitTrivia( trivia );
    }
}
