using System;
using System.Collections.Generic;

/// <summary>
/// One row of the Strings Review: the string literals that start on one line of a document, the
/// line itself, the last line the literals reach and the two lines above and below (null beyond
/// the text).
/// </summary>
internal sealed class StringLiteralLine
{
    /// <summary>
    /// One literal: the 1-based column where its text starts (after the opening quote) and the
    /// text between the quotes.
    /// </summary>
    internal sealed class Literal
    {
        public Literal(int column, string text)
        {
            Column = column;
            Text = text;
        }

        public int Column { get; private set; }
        public string Text { get; private set; }
    }

    private readonly int startLine;
    private readonly List<Literal> literals = new List<Literal>();
    private int endLine;
    private string line;
    private string above;
    private string above2;
    private string below;
    private string below2;

    private StringLiteralLine(int startLine, int endLine)
    {
        this.startLine = startLine;
        this.endLine = endLine;
    }

    /// <summary>
    /// 0-based line the literals start on.
    /// </summary>
    public int GetStartLine() { return startLine; }
    /// <summary>
    /// 0-based last line reached by a literal that starts on the start line.
    /// </summary>
    public int GetEndLine() { return endLine; }
    public List<Literal> GetLiterals() { return literals; }
    public string GetLine() { return line; }
    public string GetAbove() { return above; }
    public string GetAbove2() { return above2; }
    public string GetBelow() { return below; }
    public string GetBelow2() { return below2; }

    /// <summary>
    /// Groups the literal nodes of the text by start line, in the order of the nodes. With an end
    /// offset above 0 only the literals inside [start, end) of EnvDTE offsets are kept (the
    /// selection scope).
    /// </summary>
    public static List<StringLiteralLine> Group(string strBufferFromIDE, IEnumerable<Microsoft.CodeAnalysis.SyntaxNode> nodes,
        int iStartOffsetIfAny, int iEndOffsetIfAny)
    {
        Dictionary<int, StringLiteralLine> fdBFStartLine_TestmatchList = new Dictionary<int, StringLiteralLine>();
        List<StringLiteralLine> result = new List<StringLiteralLine>();
        foreach (Microsoft.CodeAnalysis.SyntaxNode sn in nodes)
        {
            // In the selection scope only the literals inside the code element are reviewed.
            if (iEndOffsetIfAny > 0 && !StringSearchRules.IsInDteRange(strBufferFromIDE, sn.SpanStart, iStartOffsetIfAny, iEndOffsetIfAny))
            {
                continue;
            }

            String text = sn.GetText().ToString().Trim();
            // Text of two characters or fewer, such as an empty literal "", is skipped.
            if (text.Length <= 2)
            {
                continue;
            }

            int iQuoatIndex = text.IndexOf('"');
            if (iQuoatIndex >= 0)
            {
                // Drops everything up to the first quote and the last character. For "@\"ab\""
                // the quote is at 1 and the result is "ab".
                text = text.Substring(iQuoatIndex + 1, text.Length - iQuoatIndex - 2);
            }

            // Determine Line Number and offset and store which match it is for
            int tmpStartLine = sn.GetLocation().GetLineSpan().StartLinePosition.Line;
            int tmpEndLine = sn.GetLocation().GetLineSpan().EndLinePosition.Line;

            StringLiteralLine testLineMatchList;
            if (!fdBFStartLine_TestmatchList.TryGetValue(tmpStartLine, out testLineMatchList))
            {
                testLineMatchList = new StringLiteralLine(tmpStartLine, tmpEndLine);
                fdBFStartLine_TestmatchList.Add(tmpStartLine, testLineMatchList);
                result.Add(testLineMatchList);
            }
            else if (tmpEndLine > testLineMatchList.endLine)
            {
                // Handle multi lined elements by only keeping the last line reached
                testLineMatchList.endLine = tmpEndLine;
            }

            // determine offset, by using the line offset
            int tmpOffset = sn.GetLocation().GetLineSpan().StartLinePosition.Character + iQuoatIndex + 2;
            testLineMatchList.literals.Add(new Literal(tmpOffset, text));
        }

        String[] arr = TextHelpers.SplitLines(strBufferFromIDE, StringSplitOptions.None);
        foreach (StringLiteralLine group in result)
        {
            int tmpStartLine = group.startLine;
            int tmpEndLine = group.endLine;
            // Determine Above and Below Line for Context in the List window
            group.line = arr[tmpStartLine];
            group.above2 = tmpStartLine - 2 >= 0 ? arr[tmpStartLine - 2] : null;
            group.above = tmpStartLine - 1 >= 0 ? arr[tmpStartLine - 1] : null;
            group.below = tmpEndLine + 1 < arr.Length ? arr[tmpEndLine + 1] : null;
            group.below2 = tmpEndLine + 2 < arr.Length ? arr[tmpEndLine + 2] : null;
        }
        return result;
    }
}
