using EnvDTE;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using Microsoft.VisualStudio.Shell;

internal sealed class CodeStatisticsRunner
{
    private StatisticsScope scope;

    /// <summary>
    /// Constructor.
    /// </summary>
    public CodeStatisticsRunner(StatisticsScope scope)
    {
        this.scope = scope;
    }

    /// <summary>
    /// Line counts of one file or of a whole scope: every line is blank, comment (only comments
    /// and white space) or code (anything else), so GetLines() is the sum of the other three.
    /// </summary>
    internal sealed class Counts
    {
        private int code;
        private int comments;
        private int blank;
        private int files;

        public int GetLines() { return code + comments + blank; }
        public int GetCode() { return code; }
        public int GetComments() { return comments; }
        public int GetBlank() { return blank; }
        public int GetFiles() { return files; }

        internal void AddLine(bool isBlank, bool hasCode)
        {
            if (isBlank)
                blank++;
            else if (hasCode)
                code++;
            else
                comments++;
        }

        /// <summary>
        /// Adds the counts of one file.
        /// </summary>
        internal void Add(Counts other)
        {
            code += other.code;
            comments += other.comments;
            blank += other.blank;
            files++;
        }
    }

    public void Run()
    {
        List<ProjectItem> items = new List<ProjectItem>();
        switch (this.scope)
        {
            case StatisticsScope.Document:
                Document document = (Document)null;
                try
                {
                    // DTE access may throw with no document open; null then falls through to the
                    // warning.
                    document = PackageServices.GetDte().ActiveDocument;
                }
                catch
                {
                }
                if (document != null)
                {
                    string docPath = ProjectItemHelper.GetFileName(document.ProjectItem);
                    if (docPath == null)
                        return;

                    // Parsed as C# unless it is a VB file; ParseText tolerates errors, so other
                    // files still yield a tree.
                    items.Add(document.ProjectItem);
                    break;
                }
                DebugLog.LogMessageAt(LogLevel.Warning, "Could not detect current document, cannot run code statistics at document scope");
                return;

            case StatisticsScope.Project:
                // The project selected in Solution Explorer (or holding the active document), the
                // one the scope dialog checks for.
                Project project = null;
                try
                {
                    Array projects = PackageServices.GetDte().ActiveSolutionProjects as Array;
                    if (projects != null && projects.Length > 0)
                        project = projects.GetValue(0) as Project;
                }
                catch
                {
                }
                if (project == null)
                {
                    DebugLog.LogMessageAt(LogLevel.Warning, "Could not detect current project, cannot run code statistics at project scope");
                    return;
                }
                ProjectItemCounter.CountProjectItems(project, item => CollectCodeFile(item, items));
                break;

            case StatisticsScope.Solution:
                ProjectItemCounter.CountSolutionItems(PackageServices.GetDte().Solution, item => CollectCodeFile(item, items));
                break;
        }

        Counts total = new Counts();
        foreach (ProjectItem item in items)
        {
            string path = ProjectItemHelper.GetFileName(item);
            if (path == null)
                continue;

            string text = String.Empty;
            // An open editor's buffer is preferred so unsaved edits are counted; otherwise
            // the file on disk is read.
            var window = TextViewHelpers.GetWpfTextViewForItem(item);
            if (window != null)
                text = window.TextBuffer.CurrentSnapshot.GetText();
            else
                text = File.ReadAllText(path);
            total.Add(CountLines(text, IsBasicFile(item)));
        }

        DebugLog.LogFormat(LogLevel.Info, "Code statistics ({0} scope, {1} files): {2} lines, {3} code, {4} comments, {5} blank",
            this.scope, total.GetFiles(), total.GetLines(), total.GetCode(), total.GetComments(), total.GetBlank());
    }

    /// <summary>
    /// Counts the lines of one C# or VB text: the text is parsed in its own language and its
    /// comment trivia collected, and a non-blank line with nothing but comments and white space is
    /// a comment line.
    /// </summary>
    internal static Counts CountLines(string text, bool isBasic)
    {
        bool[] inComment = new bool[text.Length];
        foreach (TextSpan span in FindCodeRegions.Parse(text, isBasic ? "vb" : "cs").GetComments())
        {
            for (int i = span.Start; i < span.End; i++)
                inComment[i] = true;
        }

        Counts counts = new Counts();
        foreach (TextLine line in SourceText.From(text).Lines)
        {
            bool isBlank = true;
            bool hasCode = false;
            for (int i = line.Start; i < line.End; i++)
            {
                if (Char.IsWhiteSpace(text[i]))
                    continue;
                isBlank = false;
                if (!inComment[i])
                {
                    hasCode = true;
                    break;
                }
            }
            counts.AddLine(isBlank, hasCode);
        }
        return counts;
    }

    /// <summary>
    /// Collects a C# or VB file met by the project walk (folders and sub-projects are entered by
    /// ProjectItemCounter); the result tells the counter whether the item counted.
    /// </summary>
    private static bool CollectCodeFile(ProjectItem item, List<ProjectItem> items)
    {
        if (!IsCodeFile(item))
            return false;
        items.Add(item);
        return true;
    }

    private static bool IsCodeFile(ProjectItem item)
    {
        string extension = ProjectItemHelper.GetFileExtension(item).ToLower();
        return extension == "cs" || extension == "vb";
    }

    private static bool IsBasicFile(ProjectItem item)
    {
        return ProjectItemHelper.GetFileExtension(item).ToLower() == "vb";
    }
}
