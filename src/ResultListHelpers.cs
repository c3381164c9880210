/*
 * Helpers over an observable collection of RecentItem and over an editor view host: they shorten
 * display paths, reorder and trim the collection, count the entries that are not separators, and
 * decide whether a view's file matches an exclusion pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyvoRix.CodeSMART.Features.ProFind;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Text;
using EnvDTE80;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.PlatformUI;

internal static class ResultListHelpers
{
    internal static void TrimDisplayPaths(ObservableCollection<RecentItem> proFindItems)
    {
        //Remove the prefix up to and including the first '.' from all items that start with it
        foreach (RecentItem item in proFindItems)
        {
            // Each pass reads the item's path as it is now, after earlier passes: for 'A.B.C' and
            // 'A.X' the first pass strips 'A.' from both, giving 'B.C' and 'X', and the second
            // item then has no dot left.
            int indexOfDot = item.DisplayItemPath.IndexOf('.');
            if (indexOfDot != -1)
            {
                string dotString = item.DisplayItemPath.Substring(0, indexOfDot + 1);

                foreach (RecentItem innerItem in proFindItems)
                {
                    if (innerItem.DisplayItemPath.StartsWith(dotString))
                        innerItem.DisplayItemPath = innerItem.DisplayItemPath.Substring(dotString.Length);
                }
            }
        }
    }

    internal static void MoveToFront(ObservableCollection<RecentItem> proFindItems)
    {
        List<RecentItem> itemList = new List<RecentItem>(proFindItems);

        // Sorting uses RecentItem's own comparison; inserting each sorted item at index 0 in turn
        // leaves the collection in reverse sorted order, so sorted a, b, c ends as c, b, a.
        itemList.Sort();

        foreach (RecentItem item in itemList)
        {
            proFindItems.Remove(item);
            proFindItems.Insert(0, item);
        }
    }

    internal static void TrimToCount(ObservableCollection<RecentItem> proFindItems, int maxResults)
    {
        // Only non-separator items count towards the limit, but removal takes the last entries
        // whatever their kind: with 12 counted items and a limit of 10, the last two entries go.
        int count = CountVisibleItems(proFindItems);

        if (count > maxResults)
        {
            for (int i = 1; i <= count - maxResults; i++)
                proFindItems.RemoveAt(proFindItems.Count - 1);
        }
    }

    internal static bool IsExcludedFile(IWpfTextViewHost wpfTextViewHost, string excludeFilesPattern)
    {
        bool exclude = false;

        // Any exception, such as an invalid regex from a pattern, ends the check and returns what
        // was decided so far: false unless a pattern already matched.
        try
        {
            string fileName = TextViewHelpers.GetFileName(wpfTextViewHost.TextView.TextBuffer);

            if (fileName.Length > 0 && !string.IsNullOrEmpty(excludeFilesPattern))
            {
                string[] patterns = excludeFilesPattern.Split(';');
                if (patterns.GetLength(0) > 0)
                {
                    foreach (string pat in patterns)
                    {
                        // '*' becomes '.*' and '?' becomes '.', other characters keep their regex
                        // meaning, and the match is case-insensitive and unanchored, so '*.g.cs'
                        // matches 'Form.g.cs'.
                        string input = pat.Replace("*", ".*").Replace('?', '.');
                        if (System.Text.RegularExpressions.Regex.IsMatch(fileName, input.Trim(),
                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        {
                            exclude = true;
                            break;
                        }
                    }
                }
            }

            if (!exclude)
            {
                // Assembly info files of both languages are excluded even when no pattern matches.
                if (fileName.Equals("assemblyinfo.cs", StringComparison.InvariantCultureIgnoreCase) ||
                                fileName.Equals("assemblyinfo.vb", StringComparison.InvariantCultureIgnoreCase))
                {
                    exclude = true;
                }
            }
        }
        catch
        {
        }

        return exclude;
    }

    /// <summary>
    /// Separators are not counted; TrimToCount compares this number with its limit.
    /// </summary>
    internal static int CountVisibleItems(ObservableCollection<RecentItem> proFindItems)
    {
        int count = 0;
        foreach (RecentItem item in proFindItems)
        {
            if (!item.IsSeparator)
            {
                count++;
            }
        }
        return count;
    }
}
