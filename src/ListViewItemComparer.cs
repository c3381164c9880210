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
        if (ReferenceEquals(x, y))
            return 0;
        if (x == null)
            return -1;
        if (y == null)
            return 1;

        int columns = Math.Max(x.SubItems.Count, y.SubItems.Count);
        for (int i = 0; i < columns; i++)
        {
            string left = i < x.SubItems.Count ? x.SubItems[i].Text : string.Empty;
            string right = i < y.SubItems.Count ? y.SubItems[i].Text : string.Empty;
            int result = string.Compare(left, right, StringComparison.CurrentCultureIgnoreCase);
            if (result != 0)
                return result;
        }
        return 0;
    }
}
