using System;
using Xunit;

public class StatisticsAndPersistenceTests
{
    [Fact]
    public void CSharpDocumentLinesAreCountedAsCodeCommentsAndBlank()
    {
        string text =
            "using System;\n" +
            "\n" +
            "/// <summary>Doc</summary>\n" +
            "class A\n" +
            "{\n" +
            "    // a comment\n" +
            "    int x; /* trailing */\n" +
            "    string s = \"// not a comment\";\n" +
            "    /* multi\n" +
            "       line */\n" +
            "   \t\n" +
            "}";
        CodeStatisticsRunner.Counts counts = CodeStatisticsRunner.CountLines(text, false);
        Assert.Equal(12, counts.GetLines());
        Assert.Equal(6, counts.GetCode());
        Assert.Equal(4, counts.GetComments());
        Assert.Equal(2, counts.GetBlank());
    }

    [Fact]
    public void VisualBasicDocumentIsParsedAsVisualBasic()
    {
        string text =
            "Imports System\n" +
            "\n" +
            "''' <summary>Doc</summary>\n" +
            "Module M\n" +
            "    ' comment\n" +
            "    REM another\n" +
            "    Dim s = \"' no comment\" ' trailing\n" +
            "End Module\n";
        CodeStatisticsRunner.Counts counts = CodeStatisticsRunner.CountLines(text, true);
        Assert.Equal(9, counts.GetLines());
        Assert.Equal(4, counts.GetCode());
        Assert.Equal(3, counts.GetComments());
        Assert.Equal(2, counts.GetBlank());
    }
}
