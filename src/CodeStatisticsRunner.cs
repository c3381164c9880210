using EnvDTE;
using System;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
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

    public void Run()
    {
        switch (this.scope)
        {
            // Only document scope is handled; any other scope does nothing.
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

                    string text = String.Empty;
                    // An open editor's buffer is preferred so unsaved edits are counted; otherwise
                    // the file on disk is read.
                    var window = TextViewHelpers.GetWpfTextViewForItem(document.ProjectItem);
                    if (window != null)
                        text = window.TextBuffer.CurrentSnapshot.GetText();
                    else
                        text = File.ReadAllText(docPath);
                    // Parsed as C# whatever the file type; ParseText tolerates errors, so non-C#
                    // files still yield a tree.
                    var tree = CSharpSyntaxTree.ParseText(text);
                    if (tree != null)
                    {
                        var compilationUnitSyntax = (CompilationUnitSyntax)tree.GetRoot();
                        new CommentVisitor().Visit(compilationUnitSyntax);
                        break;
                    }
                    break;
                }
                DebugLog.LogMessageAt(LogLevel.Warning, "Could not detect current document, cannot run code statistics at document scope");
                break;
        }
    }
}
