/*
 * Turns raw usage counts of code map members into relative usage levels. When all-time usage data
 * is enabled, StartUpdateThread runs an update on a new thread. The update first finds the highest
 * count among members, descending only into classes and regions, and then sets each member's level
 * against that maximum. Both passes share the maxUsage field, so the first pass must finish before
 * the second starts.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using App.CodeMap;

internal sealed partial class UsageLevelCalculator
{
    private ObservableCollection<CodeMapItem> items;
    private CodeMapSettings settings;
    /// <summary>
    /// Highest member usage count found by the last scan; -1 before any scan.
    /// </summary>
    private int maxUsage;

    public UsageLevelCalculator(ObservableCollection<CodeMapItem> items, CodeMapSettings settings)
    {
        this.items = items;
        this.settings = settings;
        SetMaxUsage(-1);
    }

    public int GetMaxUsage()
    {
        return maxUsage;
    }

    public void SetMaxUsage(int value)
    {
        maxUsage = value;
    }

    public void StartUpdateThread(CodeMapItem item)
    {
        if (!settings.useAllTimeUsageData)
        {
            return;
        }

        Thread worker = new Thread(new ParameterizedThreadStart(UpdateUsageLevels));
        worker.Start(item);
    }

    /// <summary>
    /// Worker thread body: recomputes the highest usage count over the whole tree and then every
    /// member's level from it. The item that started the update already carries its new count, so
    /// the argument is only a trigger.
    /// </summary>
    private void UpdateUsageLevels(object item)
    {
        try
        {
            // Resetting first lets a lower count after a change replace the old maximum.
            SetMaxUsage(-1);
            ComputeMaxUsage(items);
            ApplyUsageLevels(items);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void ComputeMaxUsage(ObservableCollection<CodeMapItem> list)
    {
        foreach (CodeMapItem item in list)
        {
            if (IsMemberItem(item))
            {
                SetMaxUsage(Math.Max(GetMaxUsage(), item.UsageCount));
            }
            else if (item.IsClassType || item.IsRegion)
            {
                if (item.Items != null && item.Items.Count > 0)
                {
                    ComputeMaxUsage(item.Items);
                }
            }
        }
    }

    private void ApplyUsageLevels(ObservableCollection<CodeMapItem> list)
    {
        foreach (CodeMapItem item in list)
        {
            if (IsMemberItem(item))
            {
                // Counts of 10 or less give level 0. Larger counts are divided by the maximum, but
                // by no less than 20. Example: count 15 with maximum 15 gives 0.75; count 30 with
                // maximum 60 gives 0.5.
                item.UsageLevel = item.UsageCount <= 10 ? 0d : (double)item.UsageCount / Math.Max(GetMaxUsage(), 20);
            }
            else if (item.IsClassType || item.IsRegion)
            {
                if (item.Items != null && item.Items.Count > 0)
                {
                    ApplyUsageLevels(item.Items);
                }
            }
        }
    }

    /// <summary>
    /// Anything that is not a class, region, implemented interface, bookmark or workbench entry
    /// counts as a member.
    /// </summary>
    private bool IsMemberItem(CodeMapItem item)
    {
        return !item.IsClassType && !item.IsRegion && !item.IsImplementedInterface && !item.IsNamedBookmark
            && !item.IsNamedBookmarksContainer && !item.IsWorkbenchItem && !item.IsWorkbenchContainer
            && !item.IsWorkbenchItemIndicator;
    }
}
