/*
 * Defines an attached bool property for TreeViewItem. When it changes to true and the
 * CFE_TreeScrollToSelected setting is on, the item is scrolled into view with padding above and
 * below. The getter, the setter and the change handler each catch and log exceptions instead of
 * letting them escape into WPF property handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App.CodeMap {
    internal sealed class TreeViewAutoScroll {
        /// <summary>
        /// The default is false, so the change callback runs only when a value actually differs
        /// from the current one.
        /// </summary>
        public static readonly DependencyProperty BringIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("BringIntoViewWhenSelected", typeof(bool), typeof(TreeViewAutoScroll),
                new UIPropertyMetadata(false, OnBringIntoViewWhenSelectedChanged));

        public static bool GetBringIntoViewWhenSelected(TreeViewItem item) {
            try {
                return (bool)item.GetValue(BringIntoViewWhenSelectedProperty);
            } catch (Exception e) {
                DebugLog.LogException(e);
                // On failure the item reads as not opted in.
                return false;
            }
        }

        public static void SetBringIntoViewWhenSelected(TreeViewItem item, bool value) {
            try {
                item.SetValue(BringIntoViewWhenSelectedProperty, value);
            } catch (Exception e) {
                DebugLog.LogException(e);
            }
        }

        private static void OnBringIntoViewWhenSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs args) {
            try {
                TreeViewItem item = d as TreeViewItem;
                if (item == null)
                    return;

                // Ignores values that are not bool instead of throwing on the cast below.
                if (!(args.NewValue is bool))
                    return;

                // Only a change to true can scroll; a change to false does nothing.
                if ((bool)args.NewValue && SyvoRix.CodeSMART.Settings.Default.CFE_TreeScrollToSelected) {
                    // The requested rectangle starts 25 above the item's top and is 50 taller than
                    // the item. For an item 20 high, that is y = -25 to 45, which leaves 25 units
                    // of context on each side.
                    Size size = item.RenderSize;
                    size.Height += 50;
                    item.BringIntoView(new Rect(new Point(0, -25), size));
                }
            } catch (Exception e) {
                DebugLog.LogException(e);
            }
        }
    }
}
