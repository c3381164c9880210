/*
 * Keeps per-result-set filter state for the find results and applies it by setting IsFilteredOut
 * flags on result groups, files and matches. The constructor sizes every array by the tool
 * window's maximum result-set count and loads each set's saved exclusion and inclusion history
 * from settings; the set currently shown, from GetCurrentIndex, selects the slot that ApplyFilter
 * and ClearFilter use. ApplyFilter compares each match's Category with the include or exclude
 * text, saves the texts through ProFindSettings and stamps the files whose visibility changed;
 * ClearFilter resets every flag of the current set.
 */
using System;
using System.Collections.Generic;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind;
using SyvoRix.CodeSMART.Helpers;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

internal sealed class FindResultsFilter
{
    SuperFindPackage _package;

    //General listing as in Quick Find
    List<string>[] _filenameOnlyExclude;
    /// <summary>
    /// Indexed by result set, like every array here; each list holds the saved history entries of
    /// that set.
    /// </summary>
    List<string>[] _filenameOnlyInclude;

    //Hidden view filter state
    string[] _viewFilterInclusionsText;
    /// <summary>
    /// Latest filter text of each set, written by ApplyFilter and emptied by ClearFilter.
    /// </summary>
    string[] _viewFilterExclusionsText;
    bool[] _viewFilterIsFiltering;

    public FindResultsFilter(SuperFindPackage package)
    {
        this.Package = package;

        // All five arrays share the same length, so an index valid for one is valid for all.
        _viewFilterExclusionsText = new string[Package.GetToolWindow().GetMaxResultSetCount()];
        _viewFilterInclusionsText = new string[Package.GetToolWindow().GetMaxResultSetCount()];
        _viewFilterIsFiltering = new bool[Package.GetToolWindow().GetMaxResultSetCount()];

        _filenameOnlyExclude = new List<string>[Package.GetToolWindow().GetMaxResultSetCount()];
        _filenameOnlyInclude = new List<string>[Package.GetToolWindow().GetMaxResultSetCount()];

        //Exclusions
        for (int i = 0; i < Package.GetToolWindow().GetMaxResultSetCount(); i++)
        {
            _filenameOnlyExclude[i] = new List<string>();
            // Settings names are one-based: set 0 loads PF_ResultsExclusions1. Convert.ToString
            // turns a null value into an empty string, which the length check skips, leaving that
            // list empty.
            string resultsExclusionsString = Convert.ToString(SyvoRix.CodeSMART.Features.ProFind.Settings.Default
                            [string.Format("PF_ResultsExclusions{0}", (i + 1))]);
            if (resultsExclusionsString != null)
            {
                if (resultsExclusionsString.Length > 0)
                {
                    // RemoveEmptyEntries drops empty pieces, such as those between adjacent
                    // separators.
                    string[] resultsExclusions = resultsExclusionsString.Split(new string[] { TextHistory.Separator }, StringSplitOptions.RemoveEmptyEntries);
                    _filenameOnlyExclude[i].AddRange(resultsExclusions);
                }
            }
        }

        //Inclusions
        for (int i = 0; i < Package.GetToolWindow().GetMaxResultSetCount(); i++)
        {
            _filenameOnlyInclude[i] = new List<string>();
            string resultsInclusionsString = Convert.ToString(SyvoRix.CodeSMART.Features.ProFind.Settings.Default
                            [string.Format("PF_ResultsInclusions{0}", (i + 1))]);
            if (resultsInclusionsString != null)
            {
                if (resultsInclusionsString.Length > 0)
                {
                    string[] resultsInclusions = resultsInclusionsString.Split(new string[] { TextHistory.Separator }, StringSplitOptions.RemoveEmptyEntries);
                    _filenameOnlyInclude[i].AddRange(resultsInclusions);
                }
            }
        }
    }

    private SuperFindPackage Package { get => _package; set => _package = value; }

    /// <summary>
    /// Fixed limit handed to the settings save for each list.
    /// </summary>
    internal int MaxExclusions
    {
        get { return 10; }
    }

    internal int MaxInclusions
    {
        get { return 10; }
    }

    /// <summary>
    /// These return the arrays themselves, so callers read and change the live per-set state.
    /// </summary>
    internal List<string>[] ExclusionLists
    {
        get { return _filenameOnlyExclude; }
        private set { _filenameOnlyExclude = value; }
    }

    internal List<string>[] InclusionLists
    {
        get { return _filenameOnlyInclude; }
        private set { _filenameOnlyInclude = value; }
    }

    internal string[] ExclusionFilters
    {
        get { return _viewFilterExclusionsText; }
        private set { _viewFilterExclusionsText = value; }
    }

    internal string[] InclusionFilters
    {
        get { return _viewFilterInclusionsText; }
        private set { _viewFilterInclusionsText = value; }
    }

    internal bool[] FilterActive
    {
        get { return _viewFilterIsFiltering; }
        private set { _viewFilterIsFiltering = value; }
    }


    void UpdateSettingsAfterListingChange(string exclude, string include)
    {
        // Saves the edited texts into the current set's lists and settings (PF_ResultsExclusions1
        // for set 0, and so on), passing 10 as the limit for each.
        Action<List<string>, string, string, int> Lambda = (textparts, updatedText, settingName, maxValues) =>
        {
            ProFindSettings.SaveInclusionExlusionToListAndFile(textparts, updatedText, settingName, maxValues);
        };

        // Both lists of the current set are saved on each call, whichever of the two texts
        // changed.
        int currentCacheSet = Package.GetToolWindow().GetCurrentIndex();

        Lambda(_filenameOnlyExclude[currentCacheSet], exclude, "PF_ResultsExclusions" + (currentCacheSet + 1), MaxExclusions);
        Lambda(_filenameOnlyInclude[currentCacheSet], include, "PF_ResultsInclusions" + (currentCacheSet + 1), MaxInclusions);
    }

    //Applies changed filter state to all items given
    internal void ApplyFilter(string exclude, string include)
    {
        // Both texts empty means no filter: everything in the current set is shown again and the
        // active document is re-highlighted.
        if (exclude.Length == 0 && include.Length == 0)
        {
            ClearFilter();
            Package.GetPrimaryData().HighlightActiveDocument(false);
            return;
        }

        int currentCacheSet = Package.GetToolWindow().GetCurrentIndex();
        List<SearchResultItem2> lastToChange = null;

        // The include text takes priority: when it is non-empty the exclude text is saved but not
        // applied to the items.
        if (include.Length > 0)
        {
            _viewFilterInclusionsText[currentCacheSet] = include;
            UpdateSettingsAfterListingChange(exclude, include);

            Package.GetPrimaryData().ClearAllMarkers();

            lastToChange = new List<SearchResultItem2>();
            //Only matches of the included category stay visible

            foreach (ReplaceModeItem files in Package.ResultCollections()[currentCacheSet])
            {
                // Each group and file starts hidden and is made visible only when one of its
                // matches is, so a file without matches stays hidden.
                files.IsFilteredOut = true;

                foreach (SearchResultItem2 innerItem in files.Items)
                {
                    SearchResultItem2 file = (SearchResultItem2)innerItem;
                    file.IsFilteredOut = true;

                    bool shouldBeLastSorted = false;
                    foreach (TreeNodeItem match in file.Matches)
                    {
                        bool oldval = match.IsFilteredOut;
                        // The whole include text must equal the category exactly, case included,
                        // and it is not split like the exclude text: include 'Comment' keeps a
                        // match of category 'Comment' and hides one of 'comment'.
                        match.IsFilteredOut = !include.Equals(match.Category());

                        if (!match.IsFilteredOut)
                        {
                            // A match shown by the filter also loses its individual hide flag, so
                            // it becomes visible even if it had been hidden individually.
                            match.IsFilteredOutIndividually = false;
                            file.IsFilteredOut = false;
                            files.IsFilteredOut = false;
                        }

                        // A file is collected when any of its matches changed visibility and is
                        // not individually hidden; once true, the flag stays true for that file.
                        if (!shouldBeLastSorted)
                            shouldBeLastSorted = match.IsFilteredOut != oldval && !match.IsFilteredOutIndividually;
                    }
                    if (shouldBeLastSorted)
                        AddUniqueProFindItem(file, lastToChange);
                }
            }
        }
        else if (exclude.Length > 0)
        {
            //Use the exclude state to hide matching items
            _viewFilterExclusionsText[currentCacheSet] = exclude;
            UpdateSettingsAfterListingChange(exclude, include);
            Package.GetPrimaryData().ClearAllMarkers();

            //Split
            string[] excludes = exclude.Split(new string[] { " ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);

            lastToChange = new List<SearchResultItem2>();
            foreach (ReplaceModeItem files in Package.ResultCollections()[currentCacheSet])
            {
                files.IsFilteredOut = true;

                foreach (SearchResultItem2 innerItem in files.Items)
                {
                    SearchResultItem2 file = (SearchResultItem2)innerItem;
                    file.IsFilteredOut = true;

                    bool shouldBeLastSorted = false;
                    foreach (TreeNodeItem match in file.Matches)
                    {
                        bool oldval = match.IsFilteredOut;
                        match.IsFilteredOut = false;

                        foreach (string filter in excludes)
                        {
                            // The loop stops at the first equal token, keeping true; otherwise the
                            // last comparison, false, remains.
                            match.IsFilteredOut = match.Category().Equals(filter);
                            if (match.IsFilteredOut)
                            {
                                break;
                            }
                        }
                        // As with inclusions, a file is collected when one of its matches changed
                        // visibility (hidden or shown again) and that match was not hidden
                        // individually.
                        if (!shouldBeLastSorted)
                            shouldBeLastSorted = match.IsFilteredOut != oldval && !match.IsFilteredOutIndividually;
                        // A file stays hidden only while all its matches are hidden; one visible
                        // match makes it visible.
                        file.IsFilteredOut = file.IsFilteredOut && match.IsFilteredOut;
                    }
                    if (shouldBeLastSorted)
                        AddUniqueProFindItem(file, lastToChange);

                    // Likewise a group stays hidden only when every file in it is hidden.
                    files.IsFilteredOut = files.IsFilteredOut && file.IsFilteredOut;
                }
            }
        }

        // Only when some file changed are the changed files stamped and the active document
        // re-highlighted.
        if (lastToChange != null && lastToChange.Count > 0)
        {
            ItemsHighlightPrint(lastToChange);
            Package.GetPrimaryData().HighlightActiveDocument(false);
        }

    }

    private void AddUniqueProFindItem(SearchResultItem2 toAdd, List<SearchResultItem2> into)
    {
        if (toAdd.IsFilteredOut) //don't add items that may already be hidden and removed from view
            return;

        // Duplicates are skipped with a linear Contains, so each file is stamped once.
        if (!into.Contains(toAdd))
            into.Add(toAdd);
    }

    private void ItemsHighlightPrint(List<SearchResultItem2> items)
    {
        foreach (SearchResultItem2 itemLastToChange in items)
        {
            // Sets CallHighlightNow to a fresh HiResDateTime tick reading for each item.
            itemLastToChange.CallHighlightNow = HiResDateTime.UtcNow.Ticks;
        }
    }

    //Reset filter state of the current result set
    internal void ClearFilter()
    {
        // Unlike ApplyFilter, this also clears the individual hide flags at all three levels.
        int currentCacheSet = Package.GetToolWindow().GetCurrentIndex();
        _viewFilterExclusionsText[currentCacheSet] = string.Empty;
        _viewFilterInclusionsText[currentCacheSet] = string.Empty;
        Package.GetPrimaryData().ClearAllMarkers();

        List<SearchResultItem2> lastToChange = new List<SearchResultItem2>();
        foreach (ReplaceModeItem files in Package.ResultCollections()[currentCacheSet])
        {
            files.IsFilteredOut = false;
            files.IsFilteredOutIndividually = false;

            foreach (SearchResultItem2 innerItem in files.Items)
            {
                SearchResultItem2 file = innerItem as SearchResultItem2;
                if (file != null)
                {
                    file.IsFilteredOut = false;
                    file.IsFilteredOutIndividually = false;

                    bool shouldReprint = false;
                    foreach (TreeNodeItem match in file.Matches)
                    {
                        // Only files with at least one match that was hidden, by the filter or
                        // individually, are collected for re-highlighting.
                        if (match.IsFilteredOut || match.IsFilteredOutIndividually)
                        {
                            shouldReprint = true;
                            match.IsFilteredOut = false;
                            match.IsFilteredOutIndividually = false;
                        }
                    }

                    if (shouldReprint)
                        AddUniqueProFindItem(file, lastToChange);
                }
            }
        }

        // An empty list makes this a no-op; the set's filtering flag is cleared afterwards.
        ItemsHighlightPrint(lastToChange);
        _viewFilterIsFiltering[currentCacheSet] = false;
    }
}
