using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

sealed class CommentVisitor : CSharpSyntaxWalker 
{
    /// <summary>
    /// Trivia depth makes the walker visit trivia as well as nodes.
    /// </summary>
    public CommentVisitor() : base(SyntaxWalkerDepth.Trivia)
    { }

    /// <summary>
    /// Logs every visited node; comment kinds are trivia rather than nodes, so these cases may
    /// never match here.
    /// </summary>
    public override void Visit( SyntaxNode node ) 
    {
        DebugLog.LogMessage("Visit");

        switch ( node.Kind() ) 
        {
            case SyntaxKind.SingleLineCommentTrivia: {
                DebugLog.LogFormat("SL comment: {0}", node.GetText());
            }
            break;

            case SyntaxKind.MultiLineCommentTrivia: {
                DebugLog.LogFormat("ML comment: {0}", node.GetText());
            }
            break;
        }

        base.Visit( node );
    }
}
