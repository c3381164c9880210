using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;
using SyvoRix.CodeSMART.Helpers;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

internal sealed partial class SuperFindCommand
{
    /// <summary>
    /// The search run when the dialog closes with Find or Replace: the documents of the chosen
    /// scope are searched with the dialog's options and the results replace those of the chosen
    /// set (tab), one row per line with matches, grouped by file. Replace also writes the
    /// replacement text into each file, where each match keeps the replacement's position.
    /// </summary>
    private sealed partial class DialogContext
    {
        public void OnSearchRequested(object sender, FindDialogEventArgs e)
        {
            try
            {
                // The command initialized the results window and read its tabs before it opened
                // the dialog.
                SuperFindPackage host = owner.GetHost();
                ToolWindow toolWindow = host.GetToolWindow();

                int set = e.Index();
                string findText = searchDialog.findTextBox.Text;
                string replaceText = e.Action() == FindAction.REPLACE ? searchDialog.replaceTextBox.Text : null;

                // The dialog saved its options just before raising the request.
                Settings settings = Settings.Default;
                FindFilter scope = (FindFilter)settings.PF_LastScope;

                FindOptionsState slot = host.ResultSlots()[set];
                slot.Scope2(e.Action() == FindAction.REPLACE ? CodeElementState.Replace : CodeElementState.Find);
                slot.Filter2(scope);
                slot.Query2(findText);
                slot.ReplaceText2(replaceText);
                slot.MatchCase2(settings.PF_OptMatchCase);
                slot.UseRegex2(settings.PF_OptUseRegex);
                slot.IncludeComments2(!settings.PF_OptSkipComments);
                slot.IncludeStrings2(!settings.PF_OptSkipStrings);
                slot.SearchAllFiles2(scope == FindFilter.AllFiles);

                // A set beyond the tabs in use opens the tabs up to it.
                if (set >= toolWindow.GetSelectedIndex())
                    toolWindow.SetSelectedIndex(set + 1);
                toolWindow.SetActiveTab(set);
                host.ResultsModel().ClearFilter();
                host.GetPrimaryData().ClearAllMarkers();

                ObservableCollection<ReplaceModeItem> results = host.ResultCollections()[set];
                results.Clear();

                FindTextMatcher matcher;
                try
                {
                    matcher = new FindTextMatcher(findText, replaceText, settings.PF_OptMatchCase, settings.PF_OptWholeWords, settings.PF_OptUseRegex);
                }
                catch (ArgumentException ex)
                {
                    host.SetStatusText(null, 0);
                    toolWindow.SetStatusText(string.Format("Invalid search: {0}", ex.Message));
                    resultsFrame.Show();
                    return;
                }
                host.GetHelper().SetPattern(matcher.GetRegex().ToString());
                host.GetHelper().SetRegexOptions(matcher.GetRegex().Options);

                HighlightPalette palette = new HighlightPalette();
                int count = 0;
                foreach (EnvDTE.ProjectItem item in GetScopeItems(scope))
                {
                    ReplaceModeItem file = SearchFile(item, matcher, palette, replaceText != null, settings);
                    if (file == null)
                        continue;
                    results.Add(file);
                    foreach (SearchResultItem2 row in file.Items)
                        count += row.Matches.Count;
                }

                // A new stamp tells the editor views to track the new matches when next activated.
                host.ResultOffsets()[set] = HiResDateTime.UtcNow.Ticks;
                host.SetStatusText(findText, count);
                toolWindow.SetStatusText(count == 0 ? "No matches" : null);
                if (count > 0)
                {
                    toolWindow.ConnectWindowEvents();
                    host.GetPrimaryData().HighlightActiveDocument(true);
                    toolWindow.StartCountingResults();
                }
                PackageServices.RefreshCommands();
                resultsFrame.Show();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            finally
            {
                CloseDialog();
            }
        }

        public void OnDialogClosed(object sender, EventArgs e)
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            try
            {
                if (searchDialog != null)
                    searchDialog.Close();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            searchDialog = null;
        }

        /// <summary>
        /// One file's results, or null when nothing matched or the file can't be read.
        /// </summary>
        private static ReplaceModeItem SearchFile(EnvDTE.ProjectItem item, FindTextMatcher matcher, HighlightPalette palette, bool replaceMode, Settings settings)
        {
            string fileName = ProjectItemHelper.GetFileName(item);
            if (fileName == null)
                return null;
            ITextBuffer buffer;
            Encoding encoding;
            string text = ReadText(item, fileName, out buffer, out encoding);
            // Files that hold NUL characters are binary.
            if (text == null || text.IndexOf('\0') >= 0)
                return null;

            Func<int, bool> skip = null;
            if (settings.PF_OptSkipComments || settings.PF_OptSkipStrings || settings.PF_OptOnlyStrings)
                skip = FindCodeRegions.Parse(text, Path.GetExtension(fileName))
                    .CreateSkip(settings.PF_OptSkipComments, settings.PF_OptSkipStrings, settings.PF_OptOnlyStrings);

            List<LineMatches> lines = matcher.FindInText(text, skip);
            if (lines.Count == 0)
                return null;
            if (replaceMode)
                FindTextMatcher.ApplyReplacements(lines, text, buffer, fileName, encoding);

            ReplaceModeItem file = new ReplaceModeItem(item, fileName);
            file.IsReplaceMode = replaceMode;
            int count = 0;
            foreach (LineMatches line in lines)
            {
                List<TreeNodeItem> matches = new List<TreeNodeItem>();
                foreach (TextMatch match in line.Matches)
                {
                    TreeNodeItem node = new TreeNodeItem(match.Column + 1, match.Text, match.Word, matches);
                    node.Label(match.Replacement);
                    BrushIndex slot = palette.GetColorSlot(match.Word);
                    node.Background = slot.GetBrush();
                    node.Depth(slot.GetIndex());
                    matches.Add(node);
                }
                SearchResultItem2 row = new SearchResultItem2(line.Line, line.Above1, line.Above2, line.Below1, line.Below2,
                    line.LineIndex + 1, matches, palette, file);
                row.IsReplaceMode = replaceMode;
                // A new stamp makes the row's match runs draw once the tree shows it.
                row.CallHighlightNow = HiResDateTime.UtcNow.Ticks;
                file.Items.Add(row);
                count += matches.Count;
            }
            file.LinkAdjacentResults();
            file.MatchCount = string.Format("({0}x)", count);
            file.IsExpanded = true;
            return file;
        }

        /// <summary>
        /// The open editor's text (unsaved edits included) with its buffer, else the file on disk
        /// (buffer null) with its encoding; null when neither can be read.
        /// </summary>
        private static string ReadText(EnvDTE.ProjectItem item, string fileName, out ITextBuffer buffer, out Encoding encoding)
        {
            buffer = null;
            encoding = null;
            IWpfTextView view = TextViewHelpers.GetWpfTextViewForItem(item);
            if (view != null)
            {
                buffer = view.TextBuffer;
                return buffer.CurrentSnapshot.GetText();
            }
            try
            {
                return File.Exists(fileName) ? FindTextMatcher.ReadFile(fileName, out encoding) : null;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// The files of the scope, each once: the active document; the open documents; the
        /// solution's files (those of its projects and solution folders); all files = the
        /// solution's files and the open documents.
        /// </summary>
        private static List<EnvDTE.ProjectItem> GetScopeItems(FindFilter scope)
        {
            List<EnvDTE.ProjectItem> items = new List<EnvDTE.ProjectItem>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            EnvDTE80.DTE2 dte = PackageServices.GetDte();
            switch (scope)
            {
                case FindFilter.ActiveDocument:
                    if (dte.ActiveDocument != null)
                        AddItem(dte.ActiveDocument.ProjectItem, items, seen);
                    break;
                case FindFilter.OpenDocuments:
                    AddOpenDocuments(dte, items, seen);
                    break;
                case FindFilter.Solution:
                    ProjectItemCounter.CountSolutionItems(dte.Solution, item => AddFileItem(item, items, seen));
                    break;
                case FindFilter.AllFiles:
                    ProjectItemCounter.CountSolutionItems(dte.Solution, item => AddFileItem(item, items, seen));
                    AddOpenDocuments(dte, items, seen);
                    break;
            }
            return items;
        }

        private static void AddOpenDocuments(EnvDTE80.DTE2 dte, List<EnvDTE.ProjectItem> items, HashSet<string> seen)
        {
            foreach (EnvDTE.Document document in dte.Documents)
            {
                try
                {
                    AddItem(document.ProjectItem, items, seen);
                }
                catch (Exception ex)
                {
                    DebugLog.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Takes a file met by the solution walk (ProjectItemCounter enters folders, projects and
        /// solution folders): a project's file or a solution folder's own file.
        /// </summary>
        private static bool AddFileItem(EnvDTE.ProjectItem item, List<EnvDTE.ProjectItem> items, HashSet<string> seen)
        {
            try
            {
                if (string.Equals(item.Kind, EnvDTE.Constants.vsProjectItemKindPhysicalFile, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(item.Kind, EnvDTE.Constants.vsProjectItemKindSolutionItems, StringComparison.OrdinalIgnoreCase))
                {
                    AddItem(item, items, seen);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            return false;
        }

        private static void AddItem(EnvDTE.ProjectItem item, List<EnvDTE.ProjectItem> items, HashSet<string> seen)
        {
            if (item == null)
                return;
            string fileName = ProjectItemHelper.GetFileName(item);
            if (fileName != null && seen.Add(fileName))
                items.Add(item);
        }
    }
}
