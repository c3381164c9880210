/*
 * Search result tree row whose background starts as the highlight colour at index 0.
 */
using System.Collections.Generic;
using System.Windows.Media;

using App.CodeMap;

internal sealed class ResultTreeItem : FilterItem<ResultTreeItem, SearchResultItem>
{
    #region Constructors
    public ResultTreeItem(int invRowCount, string cellData, IList<ResultTreeItem> rows)
        : base(invRowCount, cellData, rows)
    {
        this.Background = new SolidColorBrush(HighlightColors.GetHighlightColor(0));
    }
    #endregion
}
