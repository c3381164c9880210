using System;
using System.Windows.Controls;

/// <summary>
/// Separator and length of the find dialog's text histories (and of the results filter lists).
/// </summary>
internal static class TextHistory
{
    internal const string Separator = "#VS10X#";

    internal const int HistoryLength = 20;
}

/// <summary>
/// Dialog helpers.
/// </summary>
internal static class Helper
{
    /// <summary>
    /// Fills the combo box with the saved history (entries separated by TextHistory.Separator, newest first) and
    /// returns the newest entry, or an empty string when there is none.
    /// </summary>
    internal static string RestoreComboBoxItems(ComboBox comboBox, string history)
    {
        comboBox.Items.Clear();
        if (string.IsNullOrEmpty(history))
            return string.Empty;

        string[] entries = history.Split(new string[] { TextHistory.Separator }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string entry in entries)
        {
            if (!comboBox.Items.Contains(entry))
                comboBox.Items.Add(entry);
        }
        return entries.Length > 0 ? entries[0] : string.Empty;
    }
}
