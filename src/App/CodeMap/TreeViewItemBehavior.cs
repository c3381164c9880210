/*
 * Defines the BringIntoViewWhenSelected attached property for tree-view items. When the property
 * turns true and the CM_ScrollToSelected setting is on, the item is scrolled into view with a
 * margin above and below. Errors in the accessors and in the change callback are logged and never
 * thrown to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SyvoRix.CodeSMART.Features.CodeMap;

namespace App.CodeMap
{
    internal sealed class TreeViewItemBehavior
    {
        public TreeViewItemBehavior()
        {
        }

        /// <summary>
        /// Defaults to false. The callback runs only when the value actually changes, so setting
        /// true twice in a row scrolls once.
        /// </summary>
        public static readonly DependencyProperty BringIntoViewWhenSelectedProperty =
                DependencyProperty.RegisterAttached("BringIntoViewWhenSelected", typeof(bool), typeof(TreeViewItemBehavior), new UIPropertyMetadata(false, OnBringIntoViewWhenSelectedChanged));

        public static bool GetBringIntoViewWhenSelected(TreeViewItem item)
        {
            try
            {
                return (bool)item.GetValue(BringIntoViewWhenSelectedProperty);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
                // Any failure, for example a null item, reads as false.
                return false;
            }
        }

        public static void SetBringIntoViewWhenSelected(TreeViewItem item, bool value)
        {
            try
            {
                item.SetValue(BringIntoViewWhenSelectedProperty, value);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private static void OnBringIntoViewWhenSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var item = d as TreeViewItem;
                if (item == null)
                {
                    return;
                }

                if (!(e.NewValue is bool))
                {
                    return;
                }

                // The setting is read each time the value changes. A change to false does nothing.
                if ((bool)e.NewValue && Settings.Default.CM_ScrollToSelected)
                {
                    // The rectangle is grown by 50 and moved up by 25, giving 25 pixels of margin
                    // on each side. A 20-pixel item yields a rectangle from -25 to 45.
                    var size = item.RenderSize;
                    size.Height += 50;
                    item.BringIntoView(new Rect(new Point(0, -25), size));
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
    }
}
