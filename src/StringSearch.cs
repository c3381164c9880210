/*
 * Collects string literals from C# and Visual Basic source for a chosen scope (code element at the
 * caret, active document, its project, or the whole solution) and lists them in the strings review
 * pane, grouped by file and by start line. RefreshListOfStrings resets the pane and calls
 * SpecifyStringsToReview, which queues one action per file, runs the actions in order into a
 * ConcurrentBag, then sorts the file headers and adds them to the pane's results. Afterwards the
 * refresh restores scrolling, stamps highlight ticks and starts a separate thread that writes each
 * file's match count. The pane, reached through Pan_Get, holds all results and view state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

using App.CodeMap;

using SyvoRix.CodeSMART.Helpers;

using EnvDTE;

using Microsoft.VisualStudio.Text.Editor;

internal sealed partial class StringSearch
{
    /// <summary>
    /// RefreshListOfStrings and the methods it calls dereference this without a null check, so it
    /// must be set before a refresh; only CleanUp tolerates null.
    /// </summary>
    private StringsReviewPane _pane;
    private SolutionEvents _solutionEvents;
    /// <summary>
    /// Entries are compared with the lowercased file extension, so only lowercase entries can ever
    /// match.
    /// </summary>
    private String[] _lstExtLanguage;

    private StringsReviewPane Pan_Get() { return _pane; }
    private void Pan_Set(StringsReviewPane value) { _pane = value; }

    /// <summary>
    /// Empties the pane's result collection when there is one; any exception is logged.
    /// </summary>
    private void CleanUp()
    {
        try
        {
            if ((Pan_Get() != null) && (Pan_Get().GetResults() != null) && (Pan_Get().GetResults().Count > 0))
            {
                Pan_Get().GetResults().Clear();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    // determine if current programming language is handled by the strings inspector:
    private Boolean SupportedLanguage(ProjectItem clsProjectItem)
    {
        // The extension test comes first so files of other languages are rejected before the DTE
        // Kind property is read.
        if (!_lstExtLanguage.Contains(ProjectItemHelper.GetFileExtension(clsProjectItem).ToLower()))
        {
            return false;
        }

        String strDocumentKind = String.Empty;

        // Reading Kind can throw for some items; the empty fallback then fails the physical-file
        // comparison and the item is skipped.
        try
        {
            strDocumentKind = clsProjectItem.Kind;
        }
        catch
        {
        }

        // Only items of the physical-file kind pass, which leaves out folders and other non-file
        // entries even when their extension matches.
        return strDocumentKind.ToUpper().Equals(EnvDTE.Constants.vsProjectItemKindPhysicalFile);
    }

    /// <summary>
    /// The pane is emptied and its grid detached from the collection before the search fills it,
    /// and the grid is reattached near the end. When hasPositionToRestore is true, the scroll
    /// offsets are saved before the clear and reapplied after the results are back.
    /// </summary>
    internal void RefreshListOfStrings(Boolean hasPositionToRestore)
    {
        ResultsFilter filter = Pan_Get().GetFilter();

        Pan_Get().GetToolWindow().ShowMessage("Strings review in progress...");

        if (hasPositionToRestore)
        {
            Pan_Get().GetToolWindow().ScrollViewerSaveOffsets();

            // make sure we don't flicker when we restore position:
            Pan_Get().GetToolWindow().GetCurrentResultSet().Visibility = Visibility.Hidden;
        }

        Pan_Get().GetResults().Clear();

        Pan_Get().GetToolWindow().GetResultSets()[0].ItemsSource = null;

        Pan_Get().GetSecondaryData().ClearAllMarkers();

        Pan_Get().SelectItem(null);

        // Commands are refreshed after the results and selection are cleared, so command states
        // see the empty list.
        PackageServices.RefreshCommands();

        // review all documents:
        SpecifyStringsToReview(filter);

        // Called after the search so the active document's markers reflect the new results.
        Pan_Get().GetPrimaryData().UpdateActiveDocumentMarkers(true);

        if (Pan_Get().GetResults().Count == 0)
        {
            Pan_Get().GetToolWindow().ShowMessage("No matches");
        }
        else
        {
            // restore position:
            if (!hasPositionToRestore)
            {
                // A fresh review starts at the top; only a restore scrolls back to the saved
                // offsets.
                Pan_Get().GetToolWindow().ScrollToTop();
            }
            else
            {
                Pan_Get().GetToolWindow().ScrollToLastSavedOffsets();
            }

            Pan_Get().GetToolWindow().ShowStatus(null);

            Pan_Get().GetToolWindow().GetCurrentResultSet().Focus();

            Pan_Get().GetToolWindow().StartCounting();
        }

        Pan_Get().GetToolWindow().GetResultSets()[0].ItemsSource = Pan_Get().GetResults();

        // reset highlighting:
        Pan_Get().SetSelectedId(HiResDateTime.UtcNow.Ticks);
        // Every SearchResultItem gets the same tick value, read just after the one given to
        // SetSelectedId.
        Int64 nanoTime = HiResDateTime.UtcNow.Ticks;
        foreach (ResultHeader fvi in Pan_Get().GetResults())
        {
            foreach (SearchResultItem fo in fvi.Items)
            {
                fo.CallHighlightNow = nanoTime;
            }
        }

        // The thread is not joined, so this method returns before the match counts are written to
        // the headers.
        new System.Threading.Thread(UpdateCountOfAllT).Start(); // on background thread

        // When activation has expired the whole search still runs, and its results are then
        // discarded and the status shows "Expired".
        if (PackageServices.Activation == ActivationState.Expired)
        {
            Pan_Get().GetResults().Clear();
            Pan_Get().GetToolWindow().ShowStatus("Expired");
        }
    }

    /// <summary>
    /// Each scope only queues actions; nothing is parsed until all are collected, so the progress
    /// maximum can be set to the number of queued files. The actions run one after another on the
    /// calling thread. The early returns exit before any action runs, and any exception is logged,
    /// leaving whatever was added before it.
    /// </summary>
    private void SpecifyStringsToReview(ResultsFilter filter)
    {
        try
        {
            String strFilePath;
            List<Action> actions = new List<Action>();

            strFilePath = null;

            ConcurrentBag<ResultHeader> cbItems = new ConcurrentBag<ResultHeader>();

            // update status bar:
            StatusBarProgress progress =
                new StatusBarProgress(PackageServices.GetStatusBar(), "Searching for strings...");

            Document doc = PackageServices.GetDte().ActiveDocument;

            CodeElement clsCodeElement;
            EditPoint objStartPoint;
            TextPoint objEndPoint;
            switch (filter.GetScope())
            {
                // This scope uses the code element at the active point rather than the text
                // selection, and it does not consult SupportedLanguage; the extension check inside
                // PopulateListForLanguageSupportedByRoslyn still limits parsing to .cs and .vb.
                case StringsReviewScope.SelectionOnly:

                    clsCodeElement = CodeElementFinder.FindElementAtActivePoint(doc);

                    if (clsCodeElement == null)
                    {
                        return;
                    }

                    objStartPoint = CodeElementFinder.GetStartEditPoint(clsCodeElement);
                    objEndPoint = clsCodeElement.EndPoint;

                    if (objStartPoint == null || objEndPoint == null)
                    {
                        return;
                    }

                    strFilePath = ProjectItemHelper.GetFileName(clsCodeElement.ProjectItem);

                    if (strFilePath == null)
                    {
                        return;
                    }

                    // The delegate reads the start and end offsets only when it runs, which is
                    // straight after the switch.
                    actions.Add(delegate
                    {
                        PopulateListForLanguageSupportedByRoslyn(clsCodeElement.ProjectItem, strFilePath, filter,
                            objStartPoint.AbsoluteCharOffset, objEndPoint.AbsoluteCharOffset, cbItems);
                    });
                    break;

                case StringsReviewScope.DocumentOnly:

                    strFilePath = ProjectItemHelper.GetFileName(doc.ProjectItem);

                    if (strFilePath == null)
                    {
                        return;
                    }

                    actions.Add(delegate
                    {
                        // An end offset of 0 turns off the range filter, so the whole document is
                        // reviewed.
                        PopulateListForLanguageSupportedByRoslyn(doc.ProjectItem, strFilePath, filter, 0, 0, cbItems);
                    });
                    break;

                // The project is the one holding the active document; if that lookup throws,
                // nothing is queued and no results appear.
                case StringsReviewScope.ProjectOnly:

                    Project project = null;

                    try
                    {
                        project = doc.ProjectItem.ContainingProject;
                    }
                    catch
                    {
                    }

                    if (project != null)
                    {
                        actions.AddRange(PopulateListRecursively(project.ProjectItems, filter,
                            progress, cbItems));
                    }
                    break;

                case StringsReviewScope.SolutionWide:

                    Solution solution = PackageServices.GetDte().Solution;

                    // DTE collections are one-based, so the index runs from 1 to Count inclusive.
                    for (var i = 1; i <= solution.Projects.Count; i++)
                    {
                        Project prj = null;
                        try
                        {
                            prj = solution.Projects.Item(i);
                        }
                        catch
                        {
                        }

                        if (prj != null)
                        {
                            actions.AddRange(PopulateListRecursively(prj.ProjectItems, filter,
                                progress, cbItems));
                        }
                    }
                    break;
            }

            if (actions.Count > 0)
            {
                // update status bar for progress update:
                progress.SetMaximum((UInt32)actions.Count);

                foreach (Action action in actions)
                {
                    action();
                }

                progress.SetProgress(0);
                progress.SetText("Outputting results...");

                // ConcurrentBag gives no stable enumeration order, so the headers are copied and
                // sorted by file name before they reach the pane.
                List<ResultHeader> views = new List<ResultHeader>(cbItems);
                views.Sort(CompareByFileNameNoExtension);

                foreach (ResultHeader fo in views)
                {
                    Pan_Get().GetResults().Add(fo);
                }

                progress.Clear();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Text is taken from the open editor buffer when the item has a text view, so unsaved edits
    /// are reviewed; otherwise the file is read from disk, and a read failure adds nothing. Only
    /// "cs" and "vb" extensions get a parser. Literals are grouped by their zero-based start line
    /// into one SearchResultItem per line, with two context lines on each side. The header reaches
    /// the bag only when it has at least one item.
    /// </summary>
    private void PopulateListForLanguageSupportedByRoslyn(ProjectItem cps, String strFilePath,
        ResultsFilter filter, int iStartOffsetIfAny, int iEndOffsetIfAny, ConcurrentBag<ResultHeader> cbItems)
    {
        ResultHeader fvi = new ResultHeader(cps, strFilePath);
        String strBufferFromIDE;
        IWpfTextView wpfTextView = TextViewHelpers.GetWpfTextViewForItem(cps);
        if (wpfTextView != null)
        {
            strBufferFromIDE = wpfTextView.TextBuffer.CurrentSnapshot.GetText();
        }
        else
        {
            try
            {
                strBufferFromIDE = File.ReadAllText(strFilePath);
            }
            catch
            {
                return;
            }
        }

        LanguageSyntax streeEvaluator = null;
        String strExtension = ProjectItemHelper.GetFileExtension(cps).ToLower();
        if (strExtension.Equals("cs"))
        {
            streeEvaluator = new CSharpSourceParser();
        }
        else if (strExtension.Equals("vb"))
        {
            streeEvaluator = new VisualBasicSyntaxChecker();
        }
        // CollectNodes takes no text and runs only after ContainsNode has been given the buffer
        // and returned true.
        if (streeEvaluator != null && streeEvaluator.ContainsNode(strBufferFromIDE))
        {
            // The first dictionary maps a start line to its literals; the second keeps the largest
            // end line seen for that start line, so multi-line literals widen the entry.
            Dictionary<int, List<ResultTreeItem>> fdBFStartLine_TestmatchList =
                new Dictionary<int, List<ResultTreeItem>>();
            Dictionary<int, int> dict_tmpStartLine_tmpEndLine = new Dictionary<int, int>();
            // In the selection scope only the literals inside the code element are reviewed.
            int iStartPosition = StringSearchRules.ToTextPosition(strBufferFromIDE, iStartOffsetIfAny);
            int iEndPosition = StringSearchRules.ToTextPosition(strBufferFromIDE, iEndOffsetIfAny);
            foreach (Microsoft.CodeAnalysis.SyntaxNode sn in streeEvaluator.CollectNodes())
            {
                // The filter applies only when an end offset was given; SpanStart must lie in
                // [start, end), so a literal starting exactly at the end position is left out.
                if (iEndOffsetIfAny > 0 && (sn.SpanStart < iStartPosition || sn.SpanStart >= iEndPosition))
                {
                    continue;
                }

                String text = sn.GetText().ToString().Trim();
                // Texts of two characters or fewer are dropped, such as a bare pair of quotes,
                // while "a" (three characters) is kept.
                if (text.Length <= 2)
                {
                    continue;
                }

                int iQuoatIndex = text.IndexOf('"');
                if (iQuoatIndex >= 0)
                {
                    // The text keeps what lies between the first quote and the last character. For
                    // "abc" the quote is at 0 and Substring(1, 3) gives abc; for @"abc" the quote
                    // is at 1 and Substring(2, 3) also gives abc. With no quote the text is kept
                    // unchanged and iQuoatIndex is -1.
                    text = text.Substring(iQuoatIndex + 1, text.Length - iQuoatIndex - 2);
                }

                // Determine Line Number and offset and store which match it is for
                int tmpStartLine = sn.GetLocation().GetLineSpan().StartLinePosition.Line;
                // Start and end lines differ only for literals that span lines, such as verbatim
                // strings.
                int tmpEndLine = sn.GetLocation().GetLineSpan().EndLinePosition.Line;

                List<ResultTreeItem> testLineMatchList;
                // The first literal on a start line creates the list and records its end line;
                // later ones only update the end line.
                if (!fdBFStartLine_TestmatchList.TryGetValue(tmpStartLine, out testLineMatchList))
                {
                    testLineMatchList = new List<ResultTreeItem>();
                    fdBFStartLine_TestmatchList.Add(tmpStartLine, testLineMatchList);
                    dict_tmpStartLine_tmpEndLine.Add(tmpStartLine, tmpEndLine);
                }
                else
                {
                    // Handle multi lined elements by only keeping the last line in the dictionary entry tmpEndLine
                    int _dict_tmpEndLine = tmpStartLine;
                    // Remove then Add replaces the stored end line only when the new one is
                    // larger, so the entry always holds the maximum.
                    if (
                        dict_tmpStartLine_tmpEndLine.TryGetValue(tmpStartLine, out _dict_tmpEndLine)
                        && (tmpEndLine > _dict_tmpEndLine)
                        )
                    {
                        dict_tmpStartLine_tmpEndLine.Remove(tmpStartLine);
                        dict_tmpStartLine_tmpEndLine.Add(tmpStartLine, tmpEndLine);
                    }
                }

                // determine offset, by using the line offset
                int tmpOffset = sn.GetLocation().GetLineSpan().StartLinePosition.Character + iQuoatIndex + 2;
                // Adding iQuoatIndex + 2 to the zero-based start column gives the one-based column
                // of the first character inside the quotes. For "abc" at column 10 that is 12; for
                // @"abc" it is 13; with no quote (-1) it is 11, the node's own one-based column.
                // Each item also receives its own line list.
                testLineMatchList.Add(new ResultTreeItem(tmpOffset, text, testLineMatchList));
            }

            // Splitting on CRLF and LF makes the array indices line up with Roslyn's zero-based
            // line numbers.
            String[] arr = TextHelpers.SplitLines(strBufferFromIDE, StringSplitOptions.None);
            foreach (KeyValuePair<int, List<ResultTreeItem>> pair in fdBFStartLine_TestmatchList)
            {
                int tmpStartLine = pair.Key;
                int tmpEndLine = tmpStartLine;
                dict_tmpStartLine_tmpEndLine.TryGetValue(tmpStartLine,
                    out tmpEndLine);
                // Determine Above and Below Line for Context in the List window
                String strAboveTmpEndLine = tmpStartLine - 2 >= 0 ? arr[tmpStartLine - 2] : null;
                String strAboveTmpStartLine = tmpStartLine - 1 >= 0 ? arr[tmpStartLine - 1] : null;
                String strBelowTmpStartLine = tmpEndLine + 1 < arr.Length ? arr[tmpEndLine + 1] : null;
                String strBelowTmpEndLine = tmpEndLine + 2 < arr.Length ? arr[tmpEndLine + 2] : null;
                SearchResultItem paneMatchListItem = new SearchResultItem(arr[tmpStartLine],
                    strAboveTmpStartLine, strAboveTmpEndLine, strBelowTmpStartLine, strBelowTmpEndLine,
                    tmpStartLine + 1, tmpEndLine + 1, pair.Value, fvi);
                fvi.Items.Add(paneMatchListItem);
            }
        }

        // LinkAdjacentResults and IsExpanded are set before the header is published to the bag.
        if (fvi.Items.Count > 0)
        {
            fvi.LinkAdjacentResults();
            fvi.IsExpanded = true;
            cbItems.Add(fvi);
        }
    }

    /// <summary>
    /// Walks a ProjectItems tree depth-first and returns one deferred action per supported file
    /// instead of parsing at once. Sub-projects recurse into their own items. Ordinary items first
    /// queue their children, then queue themselves if SupportedLanguage accepts them. An empty or
    /// null collection yields an empty list.
    /// </summary>
    private List<Action> PopulateListRecursively(ProjectItems clsProjectItems, ResultsFilter filter,
        StatusBarProgress progress, ConcurrentBag<ResultHeader> cbItems)
    {
        List<Action> actions = new List<Action>();

        if (clsProjectItems == null || clsProjectItems.Count == 0)
        {
            return actions;
        }
        int iMaxItems = 0;
        try
        {
            iMaxItems = clsProjectItems.Count;
        }
        catch
        {
        }
        // ProjectItems indexing is one-based; if reading Count throws, iMaxItems stays 0 and the
        // loop does nothing.
        for (int i = 1; i <= iMaxItems; i++)
        {
            ProjectItem clsProjectItem_tmpCurrentChildItem = clsProjectItems.Item(i);
            if (clsProjectItem_tmpCurrentChildItem != null)
            {
                if (clsProjectItem_tmpCurrentChildItem.SubProject != null)
                {
                    actions.AddRange(
                        PopulateListRecursively(clsProjectItem_tmpCurrentChildItem.SubProject.ProjectItems,
                            filter, progress, cbItems));
                }
                else if (clsProjectItem_tmpCurrentChildItem.Collection == clsProjectItems)
                {
                    ProjectItems clsCurrentToItems = null;
                    try
                    {
                        clsCurrentToItems = clsProjectItem_tmpCurrentChildItem.ProjectItems;
                    }
                    catch
                    {
                    }

                    if (clsCurrentToItems != null)
                    {
                        actions.AddRange(PopulateListRecursively(clsCurrentToItems,
                            filter, progress,
                            cbItems));
                    }

                    if (SupportedLanguage(clsProjectItem_tmpCurrentChildItem))
                    {
                        String strItemPath = ProjectItemHelper.GetFileName(clsProjectItem_tmpCurrentChildItem);
                        if (strItemPath != null)
                        {
                            // The captured item variable is declared inside the loop body, so each
                            // action holds its own item rather than the last one.
                            actions.Add(delegate
                            {
                                PopulateListForLanguageSupportedByRoslyn(clsProjectItem_tmpCurrentChildItem, strItemPath, filter,
                                    0, 0, cbItems);
                            });
                        }
                    }
                }
            }
        }
        return actions;
    }

    /// <summary>
    /// Runs on the thread started by RefreshListOfStrings. For each header it sums the Matches
    /// counts of its items and writes "(Nx)", so items with 3 and 2 matches give "(5x)". The outer
    /// String.Format gets no arguments and returns the already formatted text unchanged. A thread
    /// abort ends the loop quietly; other exceptions are logged.
    /// </summary>
    private void UpdateCountOfAllT()
    {
        try
        {
            foreach (ResultHeader pvi in Pan_Get().GetResults())
            {
                int CountOfAllPvi_Matches = 0;

                foreach (SearchResultItem pmli in pvi.Items)
                {
                    CountOfAllPvi_Matches += pmli.Matches.Count;
                }

                pvi.MatchCount = String.Format(String.Format("({0}x)", CountOfAllPvi_Matches));
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            return;
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }
}
