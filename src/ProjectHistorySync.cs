/*
 * Writes the recent items that belong to one file into that file's entry in the project history
 * store, replacing what was saved there. It can also empty every saved file list. Each run reads
 * the item collection given to the constructor, so it sees that collection's current contents.
 */
using SyvoRix.CodeSMART.Features.CodeMap;
using EnvDTE;
using System;
using Microsoft.VisualStudio.Text.Editor;
using System.Collections.ObjectModel;

internal sealed class ProjectHistorySync
{
    private readonly ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.ProjectData> _historyData;
    private readonly ObservableCollection<RecentItem> _items;

    public ProjectHistorySync(ProjectStore<SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.ProjectData> historyData,
        ref ObservableCollection<RecentItem> items)
    {
        this._historyData = historyData;
        this._items = items;
    }

    public void UpdateProjectItemHistory(ProjectItem projectItem)
    {
        if (_historyData == null || projectItem == null)
            return;

        try
        {
            // Only the first file name is used; an empty one stops the update.
            var fileName = projectItem.FileNames[0];

            if (fileName.Length == 0)
                return;

            var data = this._historyData.GetEntry(projectItem.ContainingProject);
            if (data == null)
                return;

            var projectItemData = data.GetProjectItemGlobalHistoryData(projectItem);
            // Clearing first makes the update a full replacement, not an append.
            if (projectItemData != null)
                projectItemData.DataItems.Clear();
            else
            {
                projectItemData = new SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.ProjectItemData(fileName);
                data.ProjectGlobalHistoryData.Add(fileName, projectItemData);
            }

            foreach (var item in this._items)
            {
                if (item.IsInfoItem) continue;
                if (item.IsSeparator) continue;
                // Info items, separators and items of other files are skipped; the file comparison
                // is ordinal and case-sensitive.
                if (!item.ProjectItemFileName.Equals(fileName)) 
                    continue;

                var historyItem = new SyvoRix.CodeSMART.Features.CodeMap.GlobalHistory.GlobalHistoryDataItem(item);
                projectItemData.DataItems.Add(historyItem);
            }
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    public void ClearAllProjectHistories()
    {
        foreach (var projectData in this._historyData.GetEntries())
        {
            foreach (var itemData in projectData.ProjectItemStores)
            {
                itemData.DataItems.Clear();
            }
        }
    }
}
