/*
 * Checks three things: how C# and Visual Basic text is split into code, comment and blank lines;
 * that logged messages reach System.Diagnostics.Trace listeners one line at a time; and that
 * PersistenceManager creates, reopens or withholds a database file for each project. The
 * persistence tests build a fake DTE project whose FullName points into a fresh temp folder, so
 * each database lands there and is deleted afterwards. One test changes a static setting and
 * restores it in finally, because the other tests read the same Settings.Default.
 */
using System;
using System.IO;
using System.Linq;
using SyvoRix.CodeSMART.Persistence;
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
        // The text has no trailing newline, so there are 12 lines. Code is the using line, class,
        // both braces, the int line and the string line, since a trailing block comment or a //
        // inside a string leaves a line as code. Comments are the ///, the // and both lines of
        // the block comment, and the empty and space-and-tab lines are blank.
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
        // With true as the second argument, ' and REM start comments. The text ends in a newline
        // and the empty piece after it is counted, giving 9 lines and 2 blanks. The Dim line stays
        // code despite its trailing comment.
        CodeStatisticsRunner.Counts counts = CodeStatisticsRunner.CountLines(text, true);
        Assert.Equal(9, counts.GetLines());
        Assert.Equal(4, counts.GetCode());
        Assert.Equal(3, counts.GetComments());
        Assert.Equal(2, counts.GetBlank());
    }

    [Fact]
    public void LoggedLinesReachTheTraceOutput()
    {
        StringWriter output = new StringWriter();
        System.Diagnostics.TextWriterTraceListener listener = new System.Diagnostics.TextWriterTraceListener(output);
        // The listener is removed in finally so that later trace output from other tests does not
        // land in this writer.
        System.Diagnostics.Trace.Listeners.Add(listener);
        try
        {
            DebugLog.LogMessage("Lines: 12\nCode: 6");
        }
        finally
        {
            System.Diagnostics.Trace.Listeners.Remove(listener);
        }
        // Each \n-separated piece is written as its own line, prefixed with "^0 " and ended with
        // the platform newline.
        Assert.Equal("^0 Lines: 12" + Environment.NewLine + "^0 Code: 6" + Environment.NewLine, output.ToString());
    }

    /// <summary>
    /// A DTE project that answers its FullName (and the object members a dictionary key needs).
    /// </summary>
    private static EnvDTE.Project Project(string folder)
    {
        string path = Path.Combine(folder, "App.csproj");
        // Every proxy reports hash 0 and equals any object, so all of them act as one key, and
        // unlisted members return null.
        return CodeFlowExplorerTests.Proxy<EnvDTE.Project>(name => name == "get_FullName" ? path : name == "GetHashCode" ? (object)0 : name == "Equals" ? (object)true : null);
    }

    [Fact]
    public void ProjectAndDocumentRowsSurviveReopeningTheProjectDatabase()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            EnvDTE.Project project = Project(folder);

            SdfDataContext context = new PersistenceManager().GetSdfContext(project);
            // The database file is the project file's full name plus .csdat, created on first
            // open.
            Assert.True(File.Exists(Path.Combine(folder, "App.csproj.csdat")));
            Assert.Empty(context.Projects);
            ProjectData first = new ProjectData { GuidId = "9a19103f-16f7-4668-be54-9a1e7a4f7556" };
            context.Projects.InsertOnSubmit(first);
            // Submitting the project first gives first.Id its stored value, which the document row
            // then uses as its ProjectId.
            context.SubmitChanges();
            context.Documents.InsertOnSubmit(new DocumentData { ProjectId = first.Id, RelativeFullName = "sub\\a.cs" });
            context.SubmitChanges();
            // Closing the connection lets a second context open the same file and lets the folder
            // be deleted in finally.
            context.Connection.Close();

            // A new PersistenceManager shows the rows come from the file rather than from state
            // held by the first one.
            SdfDataContext reopened = new PersistenceManager().GetSdfContext(project);
            ProjectData read = reopened.Projects.Single();
            Assert.Equal(first.Id, read.Id);
            Assert.Equal(first.GuidId, read.GuidId);
            DocumentData document = reopened.Documents.Single();
            Assert.Equal(read.Id, document.ProjectId);
            Assert.Equal("sub\\a.cs", document.RelativeFullName);

            // Ids go on from the stored rows, so a second project never takes the first one's Id.
            ProjectData second = new ProjectData { GuidId = "0f4b2cb6-6a5c-4f9e-9d6e-3c1f1f0c2a11" };
            reopened.Projects.InsertOnSubmit(second);
            reopened.SubmitChanges();
            Assert.NotEqual(first.Id, second.Id);
            Assert.Equal(2, reopened.Projects.Count());
            reopened.Connection.Close();
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void PersistenceTurnedOffGivesNoDatabase()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The setting is static and shared, so it is reset in finally even when an assertion
        // fails.
        SyvoRix.CodeSMART.Settings.Default.Troubleshooting_PersistenceOff = true;
        try
        {
            EnvDTE.Project project = Project(folder);
            Assert.Null(new PersistenceManager().GetSdfContext(project));
            Assert.False(File.Exists(Path.Combine(folder, "App.csproj.csdat")));
        }
        finally
        {
            SyvoRix.CodeSMART.Settings.Default.Troubleshooting_PersistenceOff = false;
            Directory.Delete(folder, true);
        }
    }
}
