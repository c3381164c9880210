using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VsEditorTools.Stubs;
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
    public void ReplaceLeavesTheReplacementWhereEachMatchWasInABufferAndInFilesOfEachEncoding()
    {
        FindTextMatcher matcher = new FindTextMatcher("Name", "Title", true, true, false);
        StubTextBuffer buffer = new StubTextBuffer(Code, "CSharp");
        FindTextMatcher.ApplyReplacements(matcher.FindInText(Code, null), Code, buffer, null, null);
        Assert.Equal(Code.Replace("Name", "Title").Replace("GetTitleOf", "GetNameOf"), buffer.CurrentSnapshot.GetText());

        // A document without an open view is written to its file in the encoding it was read in,
        // so only the matched text changes: UTF-8 with its byte order mark, plain ASCII, ...
        Encoding utf8 = new UTF8Encoding(true);
        Assert.Equal(utf8.GetPreamble().Concat(utf8.GetBytes("Title caf\u00E9\r\nx Title;")),
            ReplaceInFile(matcher, utf8.GetPreamble().Concat(utf8.GetBytes("Name caf\u00E9\r\nx Name;")).ToArray()));
        Assert.Equal(Encoding.ASCII.GetBytes("Title\r\nx Title;"), ReplaceInFile(matcher, Encoding.ASCII.GetBytes("Name\r\nx Name;")));
        // ... and a Windows-1252 file, whose bytes are not UTF-8, in the system's default code page.
        // That is 1252 on a Western Windows, where only the matches change; Mono on Linux takes
        // UTF-8 with a byte order mark, so the expectation follows Encoding.Default. The same holds
        // for a file that ends in a byte that only starts a UTF-8 sequence.
        foreach (string ansiText in new[] { "Name caf\u00E9\r\nx Name;", "Name caf\u00E9" })
        {
            byte[] ansi = Encoding.GetEncoding(1252).GetBytes(ansiText);
            Assert.Equal(Encoding.Default.GetPreamble().Concat(Encoding.Default.GetBytes(Encoding.Default.GetString(ansi).Replace("Name", "Title"))),
                ReplaceInFile(matcher, ansi));
        }
    }

    /// <summary>
    /// The bytes of a file with these bytes after a replace, read and written as the find does.
    /// </summary>
    private static byte[] ReplaceInFile(FindTextMatcher matcher, byte[] bytes)
    {
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, bytes);
        Encoding encoding;
        string text = FindTextMatcher.ReadFile(file, out encoding);
        FindTextMatcher.ApplyReplacements(matcher.FindInText(text, null), text, null, file, encoding);
        byte[] replaced = File.ReadAllBytes(file);
        File.Delete(file);
        return replaced;
    }

    [Fact]
    public void FilterListsKeepTheNewestTextsOnce()
    {
        List<string> list = new List<string> { "a", "b", "c" };

        ProFindSettings.SaveInclusionExlusionToListAndFile(list, " c ", "PF_ResultsExclusions1", 3);
        Assert.Equal(new[] { "c", "a", "b" }, list);
        ProFindSettings.SaveInclusionExlusionToListAndFile(list, "d", "PF_ResultsExclusions1", 3);
        ProFindSettings.SaveInclusionExlusionToListAndFile(list, "  ", "PF_ResultsExclusions1", 3);
        Assert.Equal(new[] { "d", "c", "a" }, list);
        Assert.Equal("d#VS10X#c#VS10X#a", SyvoRix.CodeSMART.Features.ProFind.Settings.Default.PF_ResultsExclusions1);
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
