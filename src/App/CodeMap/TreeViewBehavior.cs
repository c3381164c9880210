/*
 * Provides an attached property for tree view items that scrolls an item into view when the
 * property changes to true and the ResultLists_TreeScrollToSelected setting is on. The getter and
 * setter log exceptions, and the getter returns false when reading fails.
 */
using System;
using System.Windows.Controls;

namespace App.CodeMap
{
  internal sealed class TreeViewBehavior
  {
    #region Attachee: bring into view

    public static readonly System.Windows.DependencyProperty BringIntoViewWhenSelectedProperty =
      System.Windows.DependencyProperty.RegisterAttached("BringIntoViewWhenSelected", typeof(bool), typeof(TreeViewBehavior), new System.Windows.UIPropertyMetadata(false, OnBringIntoViewWhenSelectedChanged));

    public static bool GetBringIntoViewWhenSelected(System.Windows.Controls.TreeViewItem treeViewItem)
    {
      try {
        return (bool)treeViewItem.GetValue(BringIntoViewWhenSelectedProperty);
      } catch(Exception ex) { DebugLog.LogException(ex); return false; }
    }

    public static void SetBringIntoViewWhenSelected(System.Windows.Controls.TreeViewItem treeViewItem, bool value)
    {
      try {
        treeViewItem.SetValue(BringIntoViewWhenSelectedProperty, value);
      } catch(Exception ex) { DebugLog.LogException(ex); }
    }

    /// <summary>
    /// WPF calls this only when the value actually changes, so setting true on an item that already
    /// holds true does not scroll again.
    /// </summary>
    static void OnBringIntoViewWhenSelectedChanged(System.Windows.DependencyObject depObj, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      try {
        var item = depObj as System.Windows.Controls.TreeViewItem;

        if(item == null) {
          return;
        }

        if(!(e.NewValue is bool)) {
          return;
        }

        // A change to false, or the setting being off, leaves the scroll position alone.
        if(!(bool)e.NewValue || !SyvoRix.CodeSMART.Settings.Default.ResultLists_TreeScrollToSelected) {
          return;
        }

        // The requested area starts at the item's top-left and is 50 units taller than its
        // rendered size, so some space below it also comes into view: a 20-high item asks for 70.
        System.Windows.Size newSize = (item).RenderSize;
        newSize.Height += 50;
        item.BringIntoView(new System.Windows.Rect(newSize));
      } catch(Exception ex) { DebugLog.LogException(ex); }
    }
    #endregion Attachee: bring into view
  }
}
