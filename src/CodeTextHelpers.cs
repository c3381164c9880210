/*
 * Builds display text from lists of string pairs in three formats, and computes the editor span of
 * a Roslyn syntax node for C# or Visual Basic code. The join helpers differ only in which string
 * of each pair they write and in what order. GetNodeSpan narrows the node's full span: its start
 * moves past the last region directive in the leading trivia, and its end drops trailing trivia
 * that is only whitespace. The methods share no state.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.VisualStudio.Text;
using VB = Microsoft.CodeAnalysis.VisualBasic;

internal static class CodeTextHelpers
{
    /// <summary>
    /// Writes only the second string of each pair, separated by commas; an empty list gives an
    /// empty string.
    /// </summary>
    public static string JoinTypeNames( List<StringPair> lst )
    {
        var sb = new StringBuilder();

        foreach ( StringPair nm_clss in lst )
        {
            if ( sb.Length > 0 )
                sb.Append( ", " );

            sb.Append( string.Format( "{0}", nm_clss.GetSecond() ) );
        }

        return  sb.ToString();
    }

    /// <summary>
    /// Writes each pair as second, space, first; for example, the pair (x, int) becomes "int x".
    /// </summary>
    public static string JoinTypeAndName( List<StringPair> lst )
    {
        var sb = new StringBuilder();

        foreach ( StringPair nm_clss in lst )
        {
            if ( sb.Length > 0 )
                sb.Append( ", " );

            sb.Append( string.Format( "{0} {1}", nm_clss.GetSecond(), nm_clss.GetFirst() ) );
        }

        return  sb.ToString();
    }

    /// <summary>
    /// Writes each pair as first, " As ", second; for example, (x, Integer) becomes "x As Integer".
    /// A separator is added only once the builder holds text.
    /// </summary>
    public static string JoinNameAsType( List<StringPair> lst )
    {
        var sb = new StringBuilder();

        foreach ( StringPair nm_clss in lst )
        {
            if ( sb.Length > 0 )
                sb.Append( ", " );

            sb.Append( string.Format( "{0} As {1}", nm_clss.GetFirst(), nm_clss.GetSecond() ) );
        }

        return  sb.ToString();
    }

    /// <summary>
    /// Returns the node's full span, starting instead at the first non-whitespace trivia after the
    /// last region or end-region directive in its leading trivia. Trailing trivia is left out when
    /// it is whitespace only.
    /// </summary>
    public static Span GetNodeSpan( SyntaxNode sn )
    {
        SyntaxTriviaList  ltl;
        SyntaxTrivia ltrv;
        SyntaxTrivia? anchor = null;
        int idx;
        int i;

        if ( sn.HasLeadingTrivia )
        {
            ltl = sn.GetLeadingTrivia();
            idx = -1;
            for ( i = ltl.Count - 1; i >= 0; i-- )
            {
                ltrv = ltl[i];
                if ( ltrv.IsKind(SyntaxKind.RegionDirectiveTrivia) || ltrv.IsKind(SyntaxKind.EndRegionDirectiveTrivia) || ltrv.IsKind(VB.SyntaxKind.RegionDirectiveTrivia) || ltrv.IsKind(VB.SyntaxKind.EndRegionDirectiveTrivia) )
                {
                    // If the directive is the last leading trivia, idx stays -1, so the span keeps
                    // the full start and includes the directive.
                    if ( i == ltl.Count-1 )
                        break;

                    idx = i + 1;
                    break;
                }
            }

            if ( idx > -1 )
            {
                // Skips whitespace and line ends after the directive. If nothing else follows, idx
                // keeps pointing at the trivia right after it.
                for ( i = idx; i < ltl.Count; i++ )
                {
                    ltrv = ltl[i];
                    if ( !ltrv.IsKind(SyntaxKind.WhitespaceTrivia) && !ltrv.IsKind(SyntaxKind.EndOfLineTrivia) && !ltrv.IsKind(VB.SyntaxKind.WhitespaceTrivia) && !ltrv.IsKind(VB.SyntaxKind.EndOfLineTrivia) )
                    {
                        idx = i;
                        break;
                    }
                }

                anchor = ltl[idx];
            }
        }

        SyntaxTriviaList  ftl = sn.GetTrailingTrivia();
        string trlStr = ftl.ToString();
        int length;

        // Trailing trivia is cut only when it is entirely whitespace; a trailing comment keeps the
        // whole full length.
        if ( trlStr.Length > 0 && trlStr.Trim().Length == 0 )
            length = sn.FullSpan.Length - trlStr.Length;
        else
            length = sn.FullSpan.Length;

        int start = sn.FullSpan.Start;
        int startN;

        if ( anchor.HasValue )
        {
            ltrv = anchor.Value;
            startN = ltrv.SpanStart;

            // Example: full span (100, 50), anchor at 120, trailing "\r\n" gives length 48 - 20 =
            // 28, so the span is (120, 28).
            length -= ( startN-start );
        }
        else 
        {
            startN = start;
        }

        return  new Span( startN, length ); 
    }
}
