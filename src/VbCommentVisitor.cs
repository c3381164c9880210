using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic;

/// <summary>
/// The Visual Basic counterpart of CommentVisitor: collects the spans of the comments (' and REM
/// comments, ''' documentation comments) of a VB syntax tree.
/// </summary>
sealed class VbCommentVisitor : VisualBasicSyntaxWalker
{
    private readonly List<TextSpan> comments = new List<TextSpan>();

    public VbCommentVisitor() : base(SyntaxWalkerDepth.Trivia)
    { }

    public List<TextSpan> GetComments()
    {
        return comments;
    }

    public override void VisitTrivia(SyntaxTrivia trivia)
    {
        switch (trivia.Kind())
        {
            case SyntaxKind.CommentTrivia:
            case SyntaxKind.DocumentationCommentTrivia:
                DebugLog.LogFormat("Comment: {0}", trivia.ToFullString());
                comments.Add(trivia.FullSpan);
                break;
        }

        base.VisitTrivia(trivia);
    }
}
