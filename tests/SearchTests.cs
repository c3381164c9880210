using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SearchTests
{
    private const string Code =
        "class C {\r\n" +
        "  // Name in a comment\r\n" +
        "  string Name = \"Name\";\r\n" +
        "  string GetNameOf() { return name; }\r\n" +
        "}";

    [Fact]
    public void FindMatchesLinesWithContextAndWholeWord()
    {
        List<LineMatches> lines = new FindTextMatcher("Name", "Title", true, false, false).FindInText(Code, null);

        Assert.Equal(new[] { 1, 2, 3 }, lines.Select(l => l.LineIndex));
        LineMatches third = lines[1];
        Assert.Equal(new[] { 9, 17 }, third.Matches.Select(m => m.Column));
        Assert.Equal("  // Name in a comment", third.Above1);
        Assert.Equal("class C {", third.Above2);
        Assert.Equal("}", third.Below2);
        // The word around the match is the category; the replacement is the plain text.
        Assert.Equal("GetNameOf", lines[2].Matches[0].Word);
        Assert.Equal("Title", lines[2].Matches[0].Replacement);
        // Context beyond the text is null.
        Assert.Null(lines[0].Above2);
    }

    [Fact]
    public void FindOptionsCaseWholeWordsAndRegex()
    {
        Assert.Equal(5, Count(new FindTextMatcher("name", null, false, false, false)));
        Assert.Equal(1, Count(new FindTextMatcher("name", null, true, false, false)));
        // Whole words: "GetNameOf" no longer counts.
        Assert.Equal(3, Count(new FindTextMatcher("Name", null, true, true, false)));
        // A regex replacement may use the groups found.
        LineMatches line = new FindTextMatcher(@"Get(\w+)Of", "Find$1", true, false, true).FindInText(Code, null).Single();
        Assert.Equal("FindName", line.Matches[0].Replacement);
        Assert.Throws<ArgumentException>(() => new FindTextMatcher("(", null, true, false, true));
    }

    [Fact]
    public void FindSkipsCommentsAndStringsOfCSharpAndVisualBasic()
    {
        FindTextMatcher matcher = new FindTextMatcher("Name", null, true, true, false);
        FindCodeRegions cs = FindCodeRegions.Parse(Code, ".cs");

        Assert.Equal(new[] { 9 }, Columns(matcher, cs.CreateSkip(true, true, false)));
        Assert.Equal(new[] { 17 }, Columns(matcher, cs.CreateSkip(false, false, true)));

        string vb = "' Name\nDim Name = \"Name\"\n";
        Assert.Equal(new[] { 1 }, matcher.FindInText(vb, FindCodeRegions.Parse(vb, "vb").CreateSkip(true, true, false)).Select(l => l.LineIndex));
        // Files that are neither C# nor VB have no strings, so "only strings" finds nothing there.
        Assert.Empty(matcher.FindInText(vb, FindCodeRegions.Parse(vb, "txt").CreateSkip(false, false, true)));
    }

    [Fact]
    public void StringsReviewScopeFileOrderAndSelectionOffsets()
    {
        Assert.Equal(ScopeKind2.ProjectOnly, ResultsFilter.ToScope(2));
        Assert.Equal(ScopeKind2.SolutionWide, ResultsFilter.ToScope(7));

        string[] files = { "c:/p/b.cs", "c:/p/A.Designer.cs", "c:/q/a.cs" };
        Array.Sort(files, StringSearchRules.CompareFileNames);
        Assert.Equal(new[] { "c:/q/a.cs", "c:/p/A.Designer.cs", "c:/p/b.cs" }, files);

        // EnvDTE offsets are 1-based and count "\r\n" as one character.
        string text = "a\r\nbc\r\nd";
        Assert.Equal(4, StringSearchRules.ToDteOffset(text, 4));
        Assert.True(StringSearchRules.IsInDteRange(text, 7, 6, 7));
        Assert.False(StringSearchRules.IsInDteRange(text, 7, 1, 6));
    }

    [Fact]
    public void FilterListsKeepTheNewestTextsOnce()
    {
        List<string> list = new List<string> { "a", "b", "c" };

        Assert.True(ProFindSettings.AddToList(list, " c ", 3));
        Assert.Equal(new[] { "c", "a", "b" }, list);
        Assert.True(ProFindSettings.AddToList(list, "d", 3));
        Assert.Equal(new[] { "d", "c", "a" }, list);
        Assert.False(ProFindSettings.AddToList(list, "  ", 3));
    }

    private static int Count(FindTextMatcher matcher)
    {
        return matcher.FindInText(Code, null).Sum(l => l.Matches.Count);
    }

    private static int[] Columns(FindTextMatcher matcher, Func<int, bool> skip)
    {
        return matcher.FindInText(Code, skip).SelectMany(l => l.Matches).Select(m => m.Column).ToArray();
    }
}

public class StringsReviewGroupingTests
{
    [Fact]
    public void LiteralsAreGroupedByStartLineWithContext()
    {
        string source =
            "class C {\n" +
            "  string a = \"one\", b = @\"two\";\n" +
            "  string c = \"\";\n" +
            "  string d = @\"three\n" +
            "four\";\n" +
            "}\n";
        CSharpSourceParser parser = new CSharpSourceParser();
        Assert.True(parser.ContainsNode(source));

        List<StringLiteralLine> lines = StringLiteralLine.Group(source, parser.CollectNodes(), 0, 0);

        // The empty literal is left out; a literal over two lines ends its row on the second.
        Assert.Equal(new[] { 1, 3 }, lines.Select(l => l.GetStartLine()));
        Assert.Equal(4, lines[1].GetEndLine());
        Assert.Equal(new[] { "one", "two" }, lines[0].GetLiterals().Select(l => l.Text));
        // Columns are 1-based and point after the opening quote (after @" for verbatim text).
        Assert.Equal(new[] { 15, 27 }, lines[0].GetLiterals().Select(l => l.Column));
        Assert.Equal("class C {", lines[0].GetAbove());
        Assert.Null(lines[0].GetAbove2());
        Assert.Equal("}", lines[1].GetBelow());
        Assert.Equal("", lines[1].GetBelow2());

        // In the selection scope (EnvDTE offsets 1-based) only the literals inside the range count.
        List<StringLiteralLine> selected = StringLiteralLine.Group(source, parser.CollectNodes(), 40, 200);
        Assert.Equal(new[] { 3 }, selected.Select(l => l.GetStartLine()));
    }
}

public class ResultsFilterRuleTests
{
    [Fact]
    public void InclusionKeepsOneCategoryAndExclusionsHideAnyOfTheirTerms()
    {
        string[] exclusions = ResultsFilterRule.SplitExclusions("Foo; Bar,,Baz ");

        Assert.Equal(new[] { "Foo", "Bar", "Baz" }, exclusions);
        Assert.True(ResultsFilterRule.IsExcluded("Bar", exclusions));
        // Whole categories only, and case counts.
        Assert.False(ResultsFilterRule.IsExcluded("BarX", exclusions));
        Assert.False(ResultsFilterRule.IsExcluded("bar", exclusions));
        Assert.True(ResultsFilterRule.IsIncluded("GetName", "GetName"));
        Assert.False(ResultsFilterRule.IsIncluded("GetNameOf", "GetName"));
    }
}
