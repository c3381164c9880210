/*
 * A small clickable tab icon: a 13 by 11 border holding a 7 by 7 image, whose picture is an
 * application resource chosen from a base file name plus the active and dark flags. Callers set
 * the base name through SetFileName, then change IsActive and IsDark; each of those setters
 * rebuilds the image URI through UpdateImage and raises PropertyChanged. IsActive also restyles
 * the parent Border, if there is one, so the tab looks attached when active and underlined when
 * not. IsNonSwitchButton turns off the cursor changes and the parent border. A mouse-up on the
 * inner image is raised again from the tab itself, so handlers attached to the tab see the click.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.CodeMap
{
   internal sealed class FileTabButton : Border, System.ComponentModel.INotifyPropertyChanged
   {
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// Raises PropertyChanged with the given property name, and does nothing when no handler is
      /// attached.
      /// </summary>
      private void NotifyPropertyChanged(String info)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
         }
      }

      /// <summary>
      /// Stores the base image name and reloads the picture at once, so the new name gets the
      /// current active and dark suffixes.
      /// </summary>
      public void SetFileName(string filename)
      {
         NonActiveFileName = filename;
         UpdateImage();
      }

      readonly Image myImage;
      
      public FileTabButton()
      {
         BorderThickness = new Thickness(0);
         BorderBrush = Brushes.Transparent;
         CornerRadius = new CornerRadius(1);
         this.Width = 13;
         this.Height = 11;
         Padding = new Thickness(0);
         this.VerticalAlignment = VerticalAlignment.Bottom;

         myImage = new Image()
         {
            Stretch = System.Windows.Media.Stretch.None,
            Width = 7,
            Height = 7,
            Margin = new Thickness(3,2,3,2)
         };
         this.Child = myImage;

         // Clicks land on the image rather than on the border, so the image's mouse-up is
         // forwarded as a MouseUp raised from this control (see MyImage_MouseUp).
         myImage.MouseUp += MyImage_MouseUp;
      }

      private string _nonActiveFileName = string.Empty;

      public string NonActiveFileName
      {
         get
         {
            return _nonActiveFileName;
         }
         set
         {
            _nonActiveFileName = value;
         }
      }

      /// <summary>
      /// When true, the tab's cursor is left alone and its parent border gets zero thickness,
      /// whatever the active state.
      /// </summary>
      private bool _isNonSwitchButton;

      public bool IsNonSwitchButton
      {
         get
         {
            return _isNonSwitchButton;
         }
         set
         {
            _isNonSwitchButton = value;
         }
      }

      /// <summary>
      /// Parent border thickness: active draws the left, top and right edges with no bottom, and
      /// inactive draws only the bottom edge.
      /// </summary>
      Thickness ActiveThickness = new Thickness(1, 1, 1, 0);
      Thickness InActiveThickness = new Thickness(0, 0, 0, 1);
      Thickness NoThickness = new Thickness(0);

      /// <summary>
      /// Hover background for inactive tabs, one brush for the light theme and one for the dark
      /// theme.
      /// </summary>
      SolidColorBrush BrushActive = new SolidColorBrush(Color.FromRgb(201, 222, 245));
      SolidColorBrush BrushActive_dark = new SolidColorBrush(Color.FromRgb(62, 62, 64));

      private bool _active = false;

      public bool IsActive
      {
         get
         {
            return _active;
         }
         set
         {
            try
            {
               _active = value;

               if (!IsNonSwitchButton)
               {
                  // An active tab shows the arrow and an inactive one the hand, which marks the
                  // inactive tab as clickable.
                  this.Cursor = value ? Cursors.Arrow : Cursors.Hand;
               }
               this.Opacity = value ? 1 : 0.75;
               UpdateImage();

               // The border is restyled only when this control sits directly inside a Border;
               // otherwise only the opacity and the image change.
               Border parent = this.Parent as Border;
               if (parent != null)
               {
                  parent.BorderThickness = (IsNonSwitchButton) ? NoThickness : (_active) ? ActiveThickness : InActiveThickness;
               }

               NotifyPropertyChanged("IsActive");
            }
            catch (Exception ex)
            {
               DebugLog.LogException(ex);
            }
         }
      }

      /// <summary>
      /// Builds the resource URI as prefix + base name + suffix, where the suffix is "_active",
      /// "_dark", both in that order, or nothing; for example base name "x", active and dark, gives
      /// x_active_dark.png. If the conversion fails, the previous image stays.
      /// </summary>
      private void UpdateImage()
      {
         string pstrColor =
             (_active ? "_active" : "") +
             (_IsDark ? "_dark" : "");

         try
         {
            string fileName = string.Format("{0}{1}{2}.png", "pack://application:,,,/CodeSMART;component/Features/CodeMap/View/img/", NonActiveFileName, pstrColor);
            myImage.Source = new ImageSourceConverter().ConvertFromString(fileName) as ImageSource;
         }
         catch {}
      }

      private bool _IsDark = false;
      
      public bool IsDark
      {
         get
         {
            return _IsDark;
         }
         set
         {
            try
            {
               _IsDark = value;
               UpdateImage();
               NotifyPropertyChanged("IsDark");
            }
            catch (Exception ex)
            {
               DebugLog.LogException(ex);
            }
         }
      }

      protected override void OnMouseEnter(MouseEventArgs e)
      {
         this.Opacity = 1;
         if (!IsNonSwitchButton)
         {
            this.Cursor = Cursors.Hand;
         }
         
         if (!_active)
         {
            // Only inactive tabs get the hover highlight; OnMouseLeave always resets the
            // background to transparent.
            Background = (_IsDark) ? BrushActive_dark : BrushActive;
         }
         base.OnMouseEnter(e);
      }

      protected override void OnMouseLeave(MouseEventArgs e)
      {
         // Restores the resting opacity that IsActive set: 1 when active, 0.75 otherwise.
         this.Opacity = _active ? 1 : 0.75;
         if (!IsNonSwitchButton)
         {
            this.Cursor = Cursors.Arrow;
         }
         Background = Brushes.Transparent;
         base.OnMouseLeave(e);
      }

      private void MyImage_MouseUp(object sender, MouseButtonEventArgs e)
      {
         // Copies the original event's device, timestamp, button and stylus into a new MouseUp
         // whose source is this tab, then raises it on the tab.
         MouseButtonEventArgs ev = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice)
         {
            RoutedEvent = Mouse.MouseUpEvent,
            Source = this
         };
         this.RaiseEvent(ev);
      }
   }
}
