/*
 * Filter tree node that adds a label, a category and a depth to FilterItem; the constructor
 * derives both its background brush and its depth from LimitDefaults.GetMaxItems().
 */
using System.Collections.Generic;
using System.Windows.Media;
using App.CodeMap;

internal sealed class TreeNodeItem : FilterItem<TreeNodeItem, SearchResultItem2>
{
  private string label;
  private string category;
  private int depth;

  public TreeNodeItem(int id, string name, string category, IList<TreeNodeItem> children) : base(id, name, children)
  {
    Category(category);
    this.Background = new SolidColorBrush(MarkerColors.GetMarkerColor(LimitDefaults.GetMaxItems()));
    // Depth is one below that maximum, so a maximum of 5 gives depth 4.
    Depth(LimitDefaults.GetMaxItems() - 1);
  }

  public string Label()
  {
    return label;
  }

  public void Label(string value)
  {
    label = value;
  }

  public string Category()
  {
    return category;
  }

  public void Category(string value)
  {
    category = value;
  }

  public int Depth()
  {
    return depth;
  }

  public void Depth(int value)
  {
    depth = value;
  }
}
