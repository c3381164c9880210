using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeHighlighting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

/// <summary>
/// Keeps the code map navigation history of a document.
/// </summary>
internal sealed class HistoryManager
{
	/// <summary>
	/// The history queue. Contains the visited code map items.
	/// </summary>
	private Queue<CodeMapItem> history;

	/// <summary>
	/// The code map synchronizer.
	/// </summary>
	private readonly CodeMapSynchronizer synchronizer;

	/// <summary>
	/// The current document
	/// </summary>
	private readonly EnvDTE.ProjectItem projectItem;

	/// <summary>
	/// The code map tree view.
	/// </summary>
	private readonly System.Windows.Controls.TreeView treeView;

	/// <summary>
	/// The text view of  the active document
	/// </summary>
	private readonly Microsoft.VisualStudio.Text.Editor.ITextView textView;

	/// <summary>
	/// The maximum, user-configured, number of history items.
	/// </summary>
	private readonly int maxHistoryItems;

	/// <summary>
	/// The label of the history.
	/// </summary>
	private string label;

	/// <summary>
	/// The scroll map margin of the active text view.
	/// </summary>
	private ScrollMapMargin scrollMap;

	private HistoryManager() { }

	/// <summary>
	/// Builds the manager for one document and loads its history from the synchronizer; any failure
	/// is logged, so the queue may stay null and every public method checks for that.
	/// </summary>
	public HistoryManager(
		CodeMapSynchronizer codeMapSynchronizer,
		EnvDTE.ProjectItem item,
		System.Windows.Controls.TreeView tree,
		Microsoft.VisualStudio.Text.Editor.ITextView view)
	{
		try {
			SetLabel(System.String.Empty);

			// Read once here, so a change of the setting takes effect only for managers created
			// afterwards.
			maxHistoryItems =
				SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_MaxLocalHistoryItems;
			synchronizer = codeMapSynchronizer;
			projectItem = item;
			treeView = tree;
			textView = view;

			history = synchronizer.GetHistoryItems(projectItem, treeView);

			if (history == null) {
				DebugLog.LogMessage("History queue is null at history manager construction!");
			}
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public int GetHistoryCount()
	{
		if (history == null) {
			return 0;
		}

		return history.Count;
	}

	/// <summary>
	/// Empties the queue, resetting each item to level 100, removing its editor highlight and
	/// scroll map mark, then clears the synchronizer's item data.
	/// </summary>
	public void ClearHistoryLevels()
	{
		if (history == null) {
			return;
		}

		try
		{
			// The count is taken once because Dequeue shrinks the queue on every pass.
			for (int count = history.Count, index = 0; index < count; index++) {
				CodeMapItem item = history.Dequeue();

				item.HistoryLevel = 100;

				CodeMapNavigation.ClearItemHighlight(item, textView as Microsoft.VisualStudio.Text.Editor.IWpfTextView);

				if (GetScrollMap() != null) {
					GetScrollMap().RemoveCodeElement(item.CodeElement, true);
				}
			}

			synchronizer.ClearItemData(projectItem, treeView, GetLabel());
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Drops the entries without resetting their levels, highlights or scroll map marks, unlike
	/// ClearHistoryLevels.
	/// </summary>
	public void ClearHistory()
	{
		if (history == null) {
			return;
		}

		history.Clear();
	}

	/// <summary>
	/// Looks up the margin lazily and caches it; while the view has no such property, the lookup is
	/// retried on every call and null is returned.
	/// </summary>
	private ScrollMapMargin GetScrollMap()
	{
		if (scrollMap == null) {
			textView.Properties.TryGetProperty("CS14ScrollMapMargin", out scrollMap);
		}

		return scrollMap;
	}

	/// <summary>
	/// Appends an item as the newest entry, evicting the oldest ones beyond the configured maximum
	/// and renumbering the levels of the rest.
	/// </summary>
	public void AddHistoryEntry(CodeMapItem item)
	{
		try
		{
			if (history == null) {
				DebugLog.LogConditional(true, "Null history queue!");
				return;
			}

			//ignore multiple adds of the last node - most probably mouse-clicks-repeatedly-on one node
			if (history.Count > 0 && history.Last().CodeElement == item.CodeElement) {
				//set the last update timestamp for the anti-collapse logic.
				history.Last().HistoryTimeStamp = DateTime.Now;
			}
			else {
				// Removing an earlier entry for the same element first keeps each element at most
				// once in the queue.
				RemoveExistingEntry(item);

				//the oldest continually reaches level restriction
				while (history.Count >= maxHistoryItems) {
					CodeMapItem oldest = history.Dequeue();
					oldest.HistoryLevel = 100;

					CodeMapNavigation.ClearItemHighlight(oldest, textView as Microsoft.VisualStudio.Text.Editor.IWpfTextView);
				}

				history.Enqueue(item);

				CodeMapItem[] items = history.ToArray();
				// The oldest entry gets the highest level: with a maximum of 5 and 3 entries, the
				// levels are 5, 4, 3 from oldest to newest.
				for (int index = 0; index < items.Length; index++) {
					items[index].HistoryLevel = maxHistoryItems - index;
				}

				//set the timestamp for the anti-collapse logic
				item.HistoryTimeStamp = DateTime.Now;

				if (SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_AddToScrollMapHistory) {
					if (GetScrollMap() != null) {
						GetScrollMap().AddCodeElement(item, true);
					}
				}
			}

			synchronizer.ClearItemData(projectItem, treeView, GetLabel());
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Nulls sort first; when both timestamps are set, older sorts before newer, otherwise the
	/// history level decides.
	/// </summary>
	private static System.Int32 CompareHistoryEntries(CodeMapItem first, CodeMapItem second)
	{
		if (first == null) {
			if (second == null) {
				return 0;
			}
			else {
				return -1;
			}
		}
		else
		{
			if (second == null) {
				return 1;
			}
		}

		//Sort by the history level if the timestamps are invalid or not setup
		DateTime minimum = new DateTime(1900, 1, 1, 0, 0, 0);
		if (first.HistoryTimeStamp > minimum && second.HistoryTimeStamp > minimum) {
			return first.HistoryTimeStamp.CompareTo(second.HistoryTimeStamp);
		}

		return first.HistoryLevel.CompareTo(second.HistoryLevel);
	}

	/// <summary>
	/// Adds the item to a copy of the queue and rebuilds the queue in sorted order; no duplicate
	/// check is made here, so an element already present appears twice.
	/// </summary>
	public void SortHistory(CodeMapItem item)
	{
		try
		{
			if (history == null) {
				return;
			}

			System.Collections.Generic.List<CodeMapItem> items =
				new System.Collections.Generic.List<CodeMapItem>(history) { item };

			items.Sort(CompareHistoryEntries);

			history.Clear();

			foreach (CodeMapItem entry in items) {
				history.Enqueue(entry);
			}
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	/// <summary>
	/// Removes the entry with the same code element, resetting its level, highlight and scroll map
	/// mark; it replaces the history field with a new queue.
	/// </summary>
	private void RemoveExistingEntry(CodeMapItem item)
	{
		try
		{
			if (history == null) {
				return;
			}

			int index;
			int count = history.Count;
			if (count == 0 || item == null) {
				return;
			}

			//get the history entry with matching element, if existing
			CodeMapItem existing = null;

			try {
				// First throws when nothing matches; the empty catch leaves existing null for that
				// case.
				existing = history.First(candidate => candidate.CodeElement == item.CodeElement);
			}
			catch { }

			if (existing != null) {
				existing.HistoryLevel = 100;

				CodeMapNavigation.ClearItemHighlight(existing, textView as Microsoft.VisualStudio.Text.Editor.IWpfTextView);

				if (GetScrollMap() != null) {
					GetScrollMap().RemoveCodeElement(existing.CodeElement, true);
				}

				//remove the entry from the history queue as well
				System.Collections.Generic.Queue<CodeMapItem> remaining =
					new System.Collections.Generic.Queue<CodeMapItem>();

				for (index = 0; index < count; index++)
				{
					CodeMapItem entry = history.Dequeue();
					if (entry.CodeElement != existing.CodeElement) {
						remaining.Enqueue(entry);
					}
				}

				history.Clear();
				history = remaining;
			}
		}
		catch (System.Exception ex) {
			DebugLog.LogException(ex);
		}
	}
}
