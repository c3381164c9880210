/*
 * A user control that shows one flag image inside a border, driven by three dependency properties.
 * ImgSource loads a bitmap from a relative URI when it changes, IsCurrentlyApplied tints the
 * border to mark the applied flag, and IsEnabledEx dims and disables the control. Hovering paints
 * the border in an accent color, and leaving puts back either the applied tint or a clear border.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace App.CodeMap
{
   /// <summary>
   /// Interaction logic for CodeMapMarginUI-UCFlag.xaml
   /// </summary>
   internal sealed partial class FlagControl : UserControl
   {
      public FlagControl()
      {
         InitializeComponent();
      }

      public static readonly DependencyProperty ImgSourceProperty =
          DependencyProperty.Register(
          "ImgSource",
          typeof(String),
          typeof(FlagControl),
          new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(ImgSource_Changed)));

      public String ImgSource
      {
         set
         {
            SetValue(ImgSourceProperty, value);
         }
         get
         {
            return (String)GetValue(ImgSourceProperty);
         }
      }

      /// <summary>
      /// Runs on each change of ImgSource. The new string is turned into a relative URI; if that
      /// throws, the exception is logged and the current image is kept rather than replaced.
      /// </summary>
      static void ImgSource_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         Uri src = null;
         try
         {
            src = new Uri((String)e.NewValue, UriKind.Relative);
         }
         catch (Exception ex)
         {
            DebugLog.LogException("Exception loading UCFlag image", ex);
         }

         if (src != null)
         {
            ImageSource img = new BitmapImage(src);
            ((FlagControl)d).flagImage.Source = img;
         }
      }



      public static readonly DependencyProperty IsCurrentlyAppliedProperty =
          DependencyProperty.Register(
          "IsCurrentlyApplied",
          typeof(bool),
          typeof(FlagControl),
          new FrameworkPropertyMetadata(false));

      /// <summary>
      /// The border tint is set in the CLR setter, so it follows only assignments made through this
      /// property, not values stored directly on the dependency property.
      /// </summary>
      public bool IsCurrentlyApplied
      {
         set
         {
            flagBorder.BorderBrush = new SolidColorBrush(
               value ?
               Color.FromArgb(48, 0, 0, 0) :
               Color.FromArgb(0, 0, 0, 0));
            SetValue(IsCurrentlyAppliedProperty, value);
         }
         get
         {
            return (bool)GetValue(IsCurrentlyAppliedProperty);
         }
      }



      public static readonly DependencyProperty IsEnabledExProperty =
          DependencyProperty.Register(
          "IsEnabledEx",
          typeof(bool),
          typeof(FlagControl),
          new FrameworkPropertyMetadata(false));

      public bool IsEnabledEx
      {
         set
         {
            // A disabled flag is drawn at quarter opacity, and the border, the image and the whole
            // control are disabled along with the stored value.
            flagImage.Opacity = value ? 1 : 0.25;
            flagBorder.IsEnabled = value;
            flagImage.IsEnabled = value;
            this.IsEnabled = value;
            SetValue(IsEnabledExProperty, value);
         }
         get
         {
            return (bool)GetValue(IsEnabledExProperty);
         }
      }

      private void UserControl_MouseEnter(object sender, MouseEventArgs e)
      {
         flagBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(12, 149, 213));
      }

      /// <summary>
      /// Restores the border after hover: a translucent dark edge when the flag is applied, fully
      /// transparent otherwise.
      /// </summary>
      private void UserControl_MouseLeave(object sender, MouseEventArgs e)
      {
         flagBorder.BorderBrush = IsCurrentlyApplied ? new SolidColorBrush(Color.FromArgb(40 * 2, 0, 0, 0)) : new SolidColorBrush(Color.FromArgb(0, 0, 0, 0)); ;
      }
   }
}
