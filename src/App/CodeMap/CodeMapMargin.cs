/*
 * Lazily yields the direct visual children of a WPF element in index order.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.CodeMap {
  internal sealed partial class CodeMapMargin : UserControl {
    private static IEnumerable<DependencyObject> GetChildren(DependencyObject parent) {
      // Only direct children are returned; deeper descendants need a further call on each result.
      int count = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < count; i++)
        yield return VisualTreeHelper.GetChild(parent, i);
    }
  }
}
