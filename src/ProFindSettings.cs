using System;
using System.Collections.Generic;

/// <summary>
/// Saves the find results filter lists (per result set, most recent first) in the find settings.
/// </summary>
internal static class ProFindSettings
{
    /// <summary>
    /// Puts the text at the top of the list (once), keeps at most maxValues entries and saves the
    /// list under the setting name, e.g. PF_ResultsExclusions3. An empty text changes nothing.
    /// </summary>
    internal static void SaveInclusionExlusionToListAndFile(List<string> list, string text, string settingName, int maxValues)
    {
        if (!AddToList(list, text, maxValues))
            return;
        try
        {
            SyvoRix.CodeSMART.Features.ProFind.Settings.Default[settingName] = string.Join(TextHistory.Separator, list);
            SyvoRix.CodeSMART.Features.ProFind.Settings.Default.Save();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Moves or adds the trimmed text to the front and cuts the list to maxValues; false (and no
    /// change) for an empty text.
    /// </summary>
    internal static bool AddToList(List<string> list, string text, int maxValues)
    {
        string entry = text == null ? string.Empty : text.Trim();
        if (entry.Length == 0)
            return false;
        list.Remove(entry);
        list.Insert(0, entry);
        if (list.Count > maxValues)
            list.RemoveRange(maxValues, list.Count - maxValues);
        return true;
    }
}
