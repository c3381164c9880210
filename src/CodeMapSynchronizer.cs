using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeMap;
using SyvoRix.CodeSMART.Features.MethodBlockMarker.UI;

/// <summary>
/// Moves the per-file code map state between the items of a document's tree and the project's
/// stored data (the code map ProjectStore of CodeMapState): local history, colour labels,
/// mini view, expanded state, in-code highlights and all-time usage. Items are matched by their
/// path ("Class#Region#Member") and parameter list, so overloads keep their own data.
/// </summary>
internal sealed class CodeMapSynchronizer
{
	/// <summary>
	/// Restores the stored history of the document onto the tree's items and returns them as a
	/// queue, oldest first (highest level first), as the history manager keeps them. Entries whose
	/// item no longer exists are dropped.
	/// </summary>
	public Queue<CodeMapItem> GetHistoryItems(EnvDTE.ProjectItem projectItem, System.Windows.Controls.TreeView tree)
	{
		Queue<CodeMapItem> queue = new Queue<CodeMapItem>();
		try
		{
			ProjectData data = GetProjectData(projectItem);
			ProjectItemData<HistoryDataItem2> history = data != null ? data.GetProjectItemHistoryData(projectItem) : null;
			if (history == null)
			{
				return queue;
			}

			Dictionary<string, CodeMapItem> byKey = IndexItems(GetTreeItems(tree));
			List<CodeMapItem> found = new List<CodeMapItem>();
			foreach (HistoryDataItem2 entry in history.DataItems)
			{
				CodeMapItem item;
				if (byKey.TryGetValue(GetKey(entry.CodeMapItemPath, entry.ParameterList), out item) && !found.Contains(item))
				{
					item.HistoryLevel = entry.HistoryLevel;
					item.LastVisitedLine = entry.Line;
					item.LastVisitedChar = entry.Char;
					item.HistoryTimeStamp = entry.HistoryTimeStamp;
					found.Add(item);
				}
			}

			foreach (CodeMapItem item in found.OrderByDescending(i => i.HistoryLevel))
			{
				queue.Enqueue(item);
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
		return queue;
	}

	/// <summary>
	/// Drops the document's stored history entries whose member name (the text after the last '#'
	/// of the path) contains the filter, all of them for an empty filter, then stores again the
	/// items of the tree that are in history under that filter; so after a change of the history
	/// the store holds exactly the tree's history.
	/// </summary>
	public void ClearItemData(EnvDTE.ProjectItem projectItem, System.Windows.Controls.TreeView tree, string filter)
	{
		try
		{
			ProjectData data = GetProjectData(projectItem);
			if (data == null)
			{
				return;
			}

			ProjectItemData<HistoryDataItem2> history = GetOrCreate(data, projectItem, data.ProjectHistory2Data, data.GetProjectItemHistoryData(projectItem));
			if (history == null)
			{
				return;
			}

			history.ClearDataItems(filter ?? string.Empty);
			foreach (CodeMapItem item in Flatten(GetTreeItems(tree)))
			{
				if (item.IsInHistory && CodeMapFilter.MatchesText(item.Text, filter))
				{
					history.DataItems.Add(new HistoryDataItem2(item.Path, item.ParameterList, item.HistoryLevel, item.LastVisitedLine, item.LastVisitedChar, item.HistoryTimeStamp));
				}
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Restores colour labels (and with them the favourite mark), mini view membership, expanded
	/// state, in-code highlight colours and usage counts onto a freshly built tree.
	/// </summary>
	public void ApplyItemData(EnvDTE.ProjectItem projectItem, IEnumerable<CodeMapItem> items)
	{
		try
		{
			ProjectData data = GetProjectData(projectItem);
			if (data != null)
			{
				Dictionary<string, CodeMapItem> byKey = IndexItems(items);
				Restore(data.GetProjectItemExpandedStateData(projectItem), byKey, (item, entry) => item.IsExpanded = entry.IsExpanded);
				Restore(data.GetProjectItemFavoriteData(projectItem), byKey, (item, entry) => SetFlag(item, entry.Flag));
				Restore(data.GetProjectItemMiniViewData(projectItem), byKey, (item, entry) => item.IsInMiniView = true);
				Restore(data.GetProjectItemInCodeHighlightData(projectItem), byKey, (item, entry) => item.InCodeHighlightColor = entry.Color);
				Restore(data.GetProjectItemAllTimeMostUsedData(projectItem), byKey, (item, entry) => item.UsageCount = entry.UsageCount);
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Stores the tree's labels, mini view, expanded state, in-code highlights and usage counts
	/// for the document, replacing what was stored for it.
	/// </summary>
	public void SaveItemData(EnvDTE.ProjectItem projectItem, IEnumerable<CodeMapItem> items)
	{
		try
		{
			ProjectData data = GetProjectData(projectItem);
			if (data == null)
			{
				return;
			}

			ProjectItemData<ExpandedStateDataItem> expanded = GetOrCreate(data, projectItem, data.ProjectExpandedStateData, data.GetProjectItemExpandedStateData(projectItem));
			ProjectItemData<FavoriteDataItem> favorites = GetOrCreate(data, projectItem, data.ProjectFavoriteData, data.GetProjectItemFavoriteData(projectItem));
			ProjectItemData<MiniViewDataItem> miniView = GetOrCreate(data, projectItem, data.ProjectMiniViewData, data.GetProjectItemMiniViewData(projectItem));
			ProjectItemData<InCodeHighlightDataItem> highlights = GetOrCreate(data, projectItem, data.ProjectInCodeHighlightData, data.GetProjectItemInCodeHighlightData(projectItem));
			ProjectItemData<AllTimeMostUsedDataItem> usage = GetOrCreate(data, projectItem, data.ProjectAllTimeMostUsedData, data.GetProjectItemAllTimeMostUsedData(projectItem));
			if (expanded == null || favorites == null || miniView == null || highlights == null || usage == null)
			{
				return;
			}

			expanded.DataItems.Clear();
			favorites.DataItems.Clear();
			miniView.DataItems.Clear();
			highlights.DataItems.Clear();
			usage.DataItems.Clear();

			foreach (CodeMapItem item in Flatten(items))
			{
				if (IsWorkbench(item))
				{
					continue;
				}
				string path = item.Path;
				string parameters = item.ParameterList;
				if (item.HasChildren)
				{
					expanded.DataItems.Add(new ExpandedStateDataItem(path, parameters, item.IsExpanded));
				}
				Flags flag = GetFlag(item);
				if (flag != Flags._None)
				{
					favorites.DataItems.Add(new FavoriteDataItem(path, parameters, flag, false));
				}
				if (item.IsInMiniView && !item.HasChildren)
				{
					miniView.DataItems.Add(new MiniViewDataItem(path, parameters));
				}
				if (item.InCodeHighlightColor != HighlightColor.None)
				{
					highlights.DataItems.Add(new InCodeHighlightDataItem(path, parameters, item.InCodeHighlightColor));
				}
				if (item.UsageCount > 0)
				{
					usage.DataItems.Add(new AllTimeMostUsedDataItem(path, parameters, item.UsageCount));
				}
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Gives the item one colour label (or none); a labelled item is a favourite.
	/// </summary>
	public static void SetFlag(CodeMapItem item, Flags flag)
	{
		item.IsFlaggedRed = flag == Flags.Red;
		item.IsFlaggedGreen = flag == Flags.Green;
		item.IsFlaggedYellow = flag == Flags.Yellow;
		item.IsFlaggedBlue = flag == Flags.Blue;
		item.IsFlaggedPurple = flag == Flags.Purple;
		item.IsFlaggedGray = flag == Flags.Gray;
		item.IsFlagged = flag != Flags._None;
		item.IsFavorite = flag != Flags._None;
	}

	public static Flags GetFlag(CodeMapItem item)
	{
		if (item.IsFlaggedRed) return Flags.Red;
		if (item.IsFlaggedGreen) return Flags.Green;
		if (item.IsFlaggedYellow) return Flags.Yellow;
		if (item.IsFlaggedBlue) return Flags.Blue;
		if (item.IsFlaggedPurple) return Flags.Purple;
		if (item.IsFlaggedGray) return Flags.Gray;
		return Flags._None;
	}

	/// <summary>
	/// Every item of the trees, containers before their children.
	/// </summary>
	public static IEnumerable<CodeMapItem> Flatten(IEnumerable<CodeMapItem> items)
	{
		if (items == null)
		{
			yield break;
		}
		foreach (CodeMapItem item in items)
		{
			yield return item;
			foreach (CodeMapItem child in Flatten(item.Items))
			{
				yield return child;
			}
		}
	}

	private static IEnumerable<CodeMapItem> GetTreeItems(System.Windows.Controls.TreeView tree)
	{
		if (tree == null || tree.ItemsSource == null)
		{
			return Enumerable.Empty<CodeMapItem>();
		}
		return ((IEnumerable)tree.ItemsSource).OfType<CodeMapItem>();
	}

	/// <summary>
	/// The workbench's items belong to the solution, not to the document.
	/// </summary>
	private static bool IsWorkbench(CodeMapItem item)
	{
		return item.IsWorkbenchItem || item.IsWorkbenchContainer || item.IsWorkbenchItemIndicator;
	}

	/// <summary>
	/// Hands each stored entry of the document to the tree item with its path and parameters.
	/// </summary>
	private static void Restore<T>(ProjectItemData<T> stored, Dictionary<string, CodeMapItem> byKey, Action<CodeMapItem, T> apply) where T : DataItemBase
	{
		if (stored == null)
		{
			return;
		}
		foreach (T entry in stored.DataItems)
		{
			CodeMapItem item;
			if (byKey.TryGetValue(GetKey(entry.CodeMapItemPath, entry.ParameterList), out item))
			{
				apply(item, entry);
			}
		}
	}

	private static string GetKey(string path, string parameterList)
	{
		return (path ?? string.Empty) + "(" + (parameterList ?? string.Empty) + ")";
	}

	/// <summary>
	/// The first item wins where two share a key (copies of one element).
	/// </summary>
	private static Dictionary<string, CodeMapItem> IndexItems(IEnumerable<CodeMapItem> items)
	{
		Dictionary<string, CodeMapItem> byKey = new Dictionary<string, CodeMapItem>();
		foreach (CodeMapItem item in Flatten(items))
		{
			if (IsWorkbench(item))
			{
				continue;
			}
			string key = GetKey(item.Path, item.ParameterList);
			if (!byKey.ContainsKey(key))
			{
				byKey.Add(key, item);
			}
		}
		return byKey;
	}

	private static ProjectData GetProjectData(EnvDTE.ProjectItem projectItem)
	{
		if (projectItem == null)
		{
			return null;
		}
		CodeMapState state = PackageServices.GetPackage().GetCodeMapState();
		if (state == null || state.CodeMapData == null)
		{
			return null;
		}
		EnvDTE.Project project = null;
		try
		{
			project = projectItem.ContainingProject;
		}
		catch
		{
		}
		return state.CodeMapData.GetEntry(project);
	}

	/// <summary>
	/// Returns the document's existing entry, or adds an empty one under the same key the project
	/// data looks entries up by (the path relative to the project folder).
	/// </summary>
	private static ProjectItemData<T> GetOrCreate<T>(ProjectData data, EnvDTE.ProjectItem projectItem, Dictionary<string, ProjectItemData<T>> map, ProjectItemData<T> existing) where T : DataItemBase
	{
		if (existing != null)
		{
			return existing;
		}
		string fileName = null;
		try
		{
			fileName = projectItem.FileNames[0];
		}
		catch
		{
		}
		if (string.IsNullOrEmpty(fileName) || map == null)
		{
			return null;
		}
		string projectPath = data.GetProjectPath(projectItem);
		string key = projectPath != null && fileName.StartsWith(projectPath) ? fileName.Substring(projectPath.Length) : fileName;
		ProjectItemData<T> created = new ProjectItemData<T>(fileName);
		map[key] = created;
		return created;
	}
}
