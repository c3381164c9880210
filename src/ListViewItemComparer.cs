using System;
using System.Windows.Forms;

/// <summary>
/// Compare of ListViewItemComparer: orders the options dialog's settings list by setting name,
/// then by the host, group and page columns, ignoring case.
/// </summary>
internal sealed partial class ListViewItemComparer : System.Collections.Generic.IComparer<System.Windows.Forms.ListViewItem>
{
    public int Compare(ListViewItem x, ListViewItem y)
    {
        // Every row of the list has the same four columns (SettingsForm.AddPageSettings).
        for (int i = 0; i < x.SubItems.Count; i++)
        {
            int result = string.Compare(x.SubItems[i].Text, y.SubItems[i].Text, StringComparison.CurrentCultureIgnoreCase);
            if (result != 0)
                return result;
        }
        return 0;
    }
}
