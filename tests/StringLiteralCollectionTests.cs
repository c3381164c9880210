/*
 * Checks that the C# parser and the Visual Basic checker, used through ContainsNode and then
 * CollectNodes, return each string literal as its source text in source order, keeping the quotes
 * and any @ or $ prefix.
 */
using System.Linq;
using Xunit;

public class StringLiteralCollectionTests
{
    // As StringSearch reads them: ContainsNode parses the text, CollectNodes gives the literals.
    private static string[] Literals(LanguageSyntax syntax, string source)
    {
        Assert.True(syntax.ContainsNode(source));
        return syntax.CollectNodes().Select(n => n.ToString()).ToArray();
    }

    [Fact]
    public void CSharpParserCollectsPlainVerbatimAndInterpolatedStrings()
    {
        string source =
            "class C {\n" +
            "  string a = \"plain\";\n" +
            "  string b = @\"C:\\dir\";\n" +
            "  string M(int n) { return $\"n={n} {\"inner\"}\"; }\n" +
            "  char c = 'x';\n" +
            "}\n";

        // The char literal 'x' is left out, so only string literals are collected.
        string[] found = Literals(new CSharpSourceParser(), source);

        // The literal inside the interpolation hole is not collected on its own.
        Assert.Equal(new[] { "\"plain\"", "@\"C:\\dir\"", "$\"n={n} {\"inner\"}\"" }, found);
    }

    [Fact]
    public void VisualBasicCheckerCollectsPlainAndInterpolatedStrings()
    {
        string source =
            "Module M\n" +
            "  Dim a As String = \"plain\"\n" +
            "  Function F(n As Integer) As String\n" +
            "    Return $\"n={n}\"\n" +
            "  End Function\n" +
            "End Module\n";

        string[] found = Literals(new VisualBasicSyntaxChecker(), source);

        // The interpolated string comes back whole, with its {n} hole, as one entry after the
        // plain literal.
        Assert.Equal(new[] { "\"plain\"", "$\"n={n}\"" }, found);
    }
}
