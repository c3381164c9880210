/*
 * A marker strip for a Visual Studio text view. Each history item becomes a thin colored bar on a
 * canvas, tagged with a tracking span so the bar stays tied to its text as the buffer changes.
 * Markers are added and cleared by posting work at render priority to the view's dispatcher, so
 * ShowMarker and ClearMarkersAsync return before the canvas changes. Clicking a bar maps its span
 * onto the current snapshot and raises the SpanClicked handlers. Colors depend on the theme and
 * are rebuilt on every options change the package reports, until DetachFromOptions unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace App.CodeMap
{
    internal sealed partial class ScrollMapControl : System.Windows.Controls.UserControl
    {
       /// <summary>
       /// Marker fills and edges by history age, plus the canvas background; SetColors replaces all
       /// of them together.
       /// </summary>
       SolidColorBrush _yellow100;
       SolidColorBrush _yellow80;
       SolidColorBrush _yellow60;
       SolidColorBrush _yellow40;
       SolidColorBrush _yellow20;
       SolidColorBrush _yellow10;
       SolidColorBrush _red100;
       SolidColorBrush _red80;
       SolidColorBrush _black2;
       private readonly Thickness _bordereThickness = new Thickness(1);
       private readonly Microsoft.VisualStudio.Text.Editor.IWpfTextView _textView;
       /// <summary>
       /// Subscribers to marker clicks, changed without a lock by AddSpanClickedHandler and
       /// RemoveSpanClickedHandler.
       /// </summary>
       private EventHandler<SpanEventArgs> _spanClicked;

      /// <summary>
      /// Subscribes to settings changes; the margin detaches the handler when its view closes, so
      /// the settings source does not keep this control alive.
      /// </summary>
      public ScrollMapControl(Microsoft.VisualStudio.Text.Editor.IWpfTextView textView)
       {
          InitializeComponent();

          _textView = textView;
          // The brushes must exist before any marker is styled, and SetColors also paints
          // markerCanvas, so this call has to come after InitializeComponent.
          SetColors();
          PackageServices.GetPackage().VsOptionsChanged += new EventHandler(Instance_VsOptionsChanged);
       }

       /// <summary>
       /// Undoes the constructor's subscription; after this call, theme changes no longer restyle
       /// the control.
       /// </summary>
       public void DetachFromOptions()
       {
          PackageServices.GetPackage().VsOptionsChanged -= Instance_VsOptionsChanged;
       }

       private void Instance_VsOptionsChanged(object sender, EventArgs e)
       {
          SetColors();
       }

       /// <summary>
       /// Picks the dark or the light palette. In the dark palette the three fills share one color
       /// and the three edges share another, so ages look different only in the light palette,
       /// where fill alpha drops with age: 96, 64, then 21.
       /// </summary>
       private void SetColors()
       {
          if (ThemeHelper.IsDarkTheme())
          {
             _yellow100 = new SolidColorBrush(Color.FromArgb(176, 128, 128, 255));
             _yellow60 = new SolidColorBrush(Color.FromArgb(176, 128, 128, 255));
             _yellow10 = new SolidColorBrush(Color.FromArgb(176, 128, 128, 255));
             _yellow80 = new SolidColorBrush(Color.FromArgb(208, 128, 128, 255));
             _yellow40 = new SolidColorBrush(Color.FromArgb(208, 128, 128, 255));
             _yellow20 = new SolidColorBrush(Color.FromArgb(208, 128, 128, 255));
             _red100 = new SolidColorBrush(Color.FromArgb(176, 255, 128, 128));
             _red80 = new SolidColorBrush(Color.FromArgb(208, 255, 128, 128));
             _black2 = new SolidColorBrush(Color.FromRgb(62, 62, 66));
          }
          else
          {
             _yellow100 = new SolidColorBrush(Color.FromArgb(96, 0, 0, 255));
             _yellow60 = new SolidColorBrush(Color.FromArgb(64, 0, 0, 255));
             _yellow10 = new SolidColorBrush(Color.FromArgb(21, 0, 0, 255));
             _yellow80 = new SolidColorBrush(Color.FromArgb(128, 0, 0, 255));
             _yellow40 = new SolidColorBrush(Color.FromArgb(80, 0, 0, 255));
             _yellow20 = new SolidColorBrush(Color.FromArgb(32, 0, 0, 255));
             _red100 = new SolidColorBrush(Color.FromArgb(96, 255, 0, 0));
             _red80 = new SolidColorBrush(Color.FromArgb(128, 255, 0, 0));
             _black2 = new SolidColorBrush(Color.FromArgb(176, 238, 238, 238));
          }
          markerCanvas.Background = _black2;
       }

      /// <summary>
      /// Queues ClearMarkers on the view's dispatcher at render priority and returns at once. Bars
      /// queued earlier at the same priority are removed; bars queued after it survive.
      /// </summary>
      public void ClearMarkersAsync()
      {
         try
         {
            _textView.VisualElement.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(ClearMarkers));
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      /// <summary>
      /// Queues the creation of one bar at the given canvas top and height. The bar keeps the
      /// tracking span in Tag, where HasMarkerAt and the click handler read it back.
      /// </summary>
      public void ShowMarker(double top, double height, Microsoft.VisualStudio.Text.ITrackingSpan trackingSpan, int hisage, string filename)
      {
         try
         {
            _textView.VisualElement.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(() =>
            {
               Border visualButton = new Border();
               visualButton.Tag = trackingSpan;
               visualButton.Cursor = Cursors.Hand;
               ToggleButton_Styling_CallMap(visualButton, height, top, filename, hisage);
               markerCanvas.Children.Add(visualButton);
               visualButton.MouseUp += PreviewScrollbarButton_Click;
            }));
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      /// <summary>
      /// Reports whether an existing history bar overlaps the span. A child counts only if its fill
      /// equals one of the three age fills, so bars for other ages, which get no fill, are skipped.
      /// Each span is mapped onto the current snapshot before the overlap test, and bars still
      /// queued by ShowMarker are not yet on the canvas.
      /// </summary>
      public bool HasMarkerAt(Microsoft.VisualStudio.Text.SnapshotSpan span)
      {
         var currentSnapshot = _textView.TextBuffer.CurrentSnapshot;

         foreach (var btn in markerCanvas.Children)
         {
            var visualUiElement = btn as System.Windows.Controls.Border;
            if (visualUiElement != null)
            {
               bool isElementButton = false;

               try
               {
                  var ucBrush = visualUiElement.Background as System.Windows.Media.SolidColorBrush;

                  if (ucBrush != null)
                  {
                     if (ucBrush.Color.Equals(_yellow100.Color) || ucBrush.Color.Equals(_yellow60.Color) || ucBrush.Color.Equals(_yellow10.Color))
                     {
                        isElementButton = true;
                     }
                  }
               }
               catch 
               {
               }

               if (isElementButton)
               {
                  if (visualUiElement.Tag is Microsoft.VisualStudio.Text.ITrackingSpan trackingSpan)
                  {
                     if (trackingSpan.GetSpan(currentSnapshot).IntersectsWith(span))
                     {
                        return true;
                     }
                  }
               }
            }
         }
         return false;
      }

      #region SpanClicked

      /// <summary>
      /// Adds a handler without a lock: it combines against a snapshot of the field and retries
      /// whenever CompareExchange finds another thread changed the field in between.
      /// </summary>
      public void AddSpanClickedHandler(EventHandler<SpanEventArgs> eventHandler)
      {
          EventHandler<SpanEventArgs> handler = _spanClicked;
          EventHandler<SpanEventArgs> original;
          do
          {
              original = handler;
              var newHandler = (EventHandler<SpanEventArgs>)Delegate.Combine(original, eventHandler);
              handler = System.Threading.Interlocked.CompareExchange(ref _spanClicked, newHandler, original);
          } while (handler != original);
      }

      /// <summary>
      /// Same retry loop as AddSpanClickedHandler, removing instead of combining; removing a
      /// handler that is not subscribed leaves the list as it was.
      /// </summary>
      public void RemoveSpanClickedHandler(EventHandler<SpanEventArgs> eventHandler)
      {
          EventHandler<SpanEventArgs> handler = _spanClicked;
          EventHandler<SpanEventArgs> original;
          do
          {
              original = handler;
              var newHandler = (EventHandler<SpanEventArgs>)Delegate.Remove(original, eventHandler);
              handler = System.Threading.Interlocked.CompareExchange(ref _spanClicked, newHandler, original);
          } while (handler != original);
      }

      private void InvokePreviewScrollbarMarginEvent(Microsoft.VisualStudio.Text.Span currentSpan)
      {
          // Reads the field into a local first, so a concurrent removal between the null check and
          // the call cannot leave it null.
          EventHandler<SpanEventArgs> handler = _spanClicked;
          if (handler != null)
          {
              handler(this, new SpanEventArgs(currentSpan));
          }
      }

      internal sealed partial class SpanEventArgs : EventArgs
      {
          private Microsoft.VisualStudio.Text.Span _previewSpan;
          public SpanEventArgs(Microsoft.VisualStudio.Text.Span visibleArea)
          {
              SetSpan(visibleArea);
          }

          public Microsoft.VisualStudio.Text.Span GetSpan()
          {
              return _previewSpan;
          }

          public void SetSpan(Microsoft.VisualStudio.Text.Span value)
          {
              _previewSpan = value;
          }
      }

      #endregion // SpanClicked

      /// <summary>
      /// Ignores senders that are not a Border and Borders with no tracking span; otherwise it
      /// reports where the span is now, not where it was when the bar was made.
      /// </summary>
      private void PreviewScrollbarButton_Click(object sender, MouseButtonEventArgs e)
      {
         try
         {
             if (!(sender is Border visualButton))
             {
                 return;
             }

             if (visualButton.Tag is Microsoft.VisualStudio.Text.ITrackingSpan trackingSpan)
             {
                 var currentSpan = trackingSpan.GetSpan(_textView.TextBuffer.CurrentSnapshot);
                 InvokePreviewScrollbarMarginEvent(currentSpan.Span);
             }
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      private void ClearMarkers()
      {
         try
         {
            // UpdateLayout makes the emptied canvas re-measure right away.
            markerCanvas.Children.Clear();
            UpdateLayout();
         }
         catch (Exception ex)
         {
            DebugLog.LogException(ex);
         }
      }

      /// <summary>
      /// Styles a bar 5 wide, set 1 from the left at aPos. Heights of 3 or less become 3 so short
      /// spans stay visible; for example 1.2 becomes 3. Age 1 gets the strongest fill, ages 2 and 3
      /// the middle one, ages 4 and 5 the faintest. Any other age leaves the bar with no fill or
      /// edge color and a tooltip of the file name and an empty second line.
      /// </summary>
      private void ToggleButton_Styling_CallMap(Border toggleButton, double aLength, double aPos, string filename, int hisage)
      {
         toggleButton.Width = 5;

         if (aLength <= 3)
         {
            aLength = 3;
         }
         toggleButton.Height = aLength;

         var tooltipTxt = String.Empty;

         tooltipTxt = "(history item, age: ";

         switch (hisage)
         {
            case 1:
               toggleButton.Background = _yellow100;
               toggleButton.BorderBrush = _yellow80;
               tooltipTxt = tooltipTxt + "very recent)";
               break;
            case 2:
            case 3:
               toggleButton.Background = _yellow60;
               toggleButton.BorderBrush = _yellow40;
               tooltipTxt = tooltipTxt + "recent)";
               break;
            case 4:
            case 5:
               toggleButton.Background = _yellow10;
               toggleButton.BorderBrush = _yellow20;
               tooltipTxt = tooltipTxt + "older)";
               break;
            default:
               tooltipTxt = String.Empty;
               break;
         }

         toggleButton.BorderThickness = _bordereThickness;

         toggleButton.ToolTip = String.Format("{0}\n{1}", filename, tooltipTxt);

         Canvas.SetLeft(toggleButton, 1);
         Canvas.SetTop(toggleButton, aPos);
      }
   }
}
