/*
 * A tree view that can save and restore its scroll position and jump to the top or bottom, plus an
 * IsPopupVisible flag with change notification. It finds its ScrollViewer by walking to the
 * template's first child and then that child's first child, and caches the viewer once found. Each
 * scroll method does nothing until that viewer exists, for example before the template is applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.CodeMap
{
   internal sealed class ScrollableTreeView : TreeView, System.ComponentModel.INotifyPropertyChanged
   {
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      protected void RaisePropertyChanged(String info)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
         }
      }

      public bool IsPopupVisible
      {
         set
         {
            _IsWindowVisible = value;
            RaisePropertyChanged("IsPopupVisible");
         }
         get
         {
            return _IsWindowVisible;
         }
      }

      private bool _IsWindowVisible = false;
      private ScrollViewer scrollViewer = null;
      /// <summary>
      /// -1 means nothing has been saved; RestoreScrollOffsets skips any axis still at -1.
      /// </summary>
      private double savedX = -1;
      private double savedY = -1;

      /// <summary>
      /// Retries the lookup on each call until it succeeds; after that, the cached viewer is
      /// returned without walking the tree again.
      /// </summary>
      private ScrollViewer GetScrollViewer()
      {
         if (scrollViewer == null && VisualTreeHelper.GetChildrenCount(this) > 0)
         {
            System.Windows.DependencyObject border = VisualTreeHelper.GetChild(this, 0);
            if (border != null && VisualTreeHelper.GetChildrenCount(border) > 0)
            {
               scrollViewer = VisualTreeHelper.GetChild(border, 0) as ScrollViewer;
            }
         }

         return scrollViewer;
      }

      public void SaveScrollOffsets()
      {
         if (GetScrollViewer() != null)
         {
            // Layout is updated first, so the offsets read include any pending changes.
            GetScrollViewer().UpdateLayout();
            DebugLog.LogObject(GetScrollViewer().VerticalOffset);

            savedX = GetScrollViewer().HorizontalOffset;
            savedY = GetScrollViewer().VerticalOffset;
         }
      }
      
      public void RestoreScrollOffsets()
      {
         if (GetScrollViewer() != null)
         {
            if (savedX != -1)
            {
               GetScrollViewer().ScrollToHorizontalOffset(savedX);
            }
            if (savedY != -1)
            {
               GetScrollViewer().ScrollToVerticalOffset(savedY);
            }
            GetScrollViewer().UpdateLayout();
            DebugLog.LogObject(LogLevel.Verbose, GetScrollViewer().VerticalOffset);
         }
      }

      public void ScrollContentToTop()
      {
         if (GetScrollViewer() != null)
         {
            GetScrollViewer().ScrollToTop();
         }
      }

      public void ScrollContentToBottom()
      {
         if (GetScrollViewer() != null)
         {
            GetScrollViewer().ScrollToBottom();
         }
      }
   }
}
