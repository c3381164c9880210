/*
 * A preview image control with a themed drop-down menu of actions on the text span it represents.
 * A left click on the image opens the menu. Choosing an item raises elementActivated with a
 * ClipboardSource value and the current span, leaving the actual work to the subscribers. Hovering
 * fades the image in after a 100 ms delay, and leaving fades it out at once. ShowBigIcon swaps in
 * a large icon for two seconds and then restores the previous image.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.VisualStudio.Text;
using DispatcherTimer = System.Windows.Threading.DispatcherTimer;

namespace App.CodeMap
{
    internal sealed partial class ElementImageView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Kept from construction because ShowBigIcon later chooses between the light and dark icon
        /// files.
        /// </summary>
        private bool isDarkTheme;
        private DispatcherTimer hoverTimer;
        private ITrackingSpan currentSpan;
        /// <summary>
        /// The subscriber list is changed only through the compare-exchange loops below. Raising
        /// copies it to a local first.
        /// </summary>
        private EventHandler<TrackingSpanEventArgs> elementActivated;

        public ElementImageView(ITrackingSpan span, bool isDarkTheme)
        {
            // Must run first, because the resource writes and the named elements used below rely
            // on the loaded markup.
            InitializeComponent();
            SetCurrentSpan(span);
            this.isDarkTheme = isDarkTheme;
            // These colours go into the control's own resource dictionary and replace any entries
            // with the same key that InitializeComponent loaded. A dark theme gets near-black
            // backgrounds with light-gray text; a light theme gets light-gray backgrounds with
            // black text.
            this.Resources["menuItemBackgroundColor"] = isDarkTheme ? Color.FromRgb(27, 27, 28) : Color.FromRgb(246, 246, 246);
            this.Resources["menuItemForegroundColor"] = isDarkTheme ? Colors.LightGray : Colors.Black;
            this.Resources["menuItemSelectedBackgroundColor"] = isDarkTheme ? Color.FromRgb(51, 51, 52) : Color.FromRgb(201, 222, 245);
            this.Resources["menuBorderColor"] = isDarkTheme ? Color.FromRgb(56, 56, 56) : Color.FromRgb(224, 224, 224);
            hoverTimer = new DispatcherTimer();
            // A 100 ms delay between the pointer entering and the fade-in.
            hoverTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            hoverTimer.Tick += HoverTimer_Tick;
            hoverTimer.Stop();
        }

        public ITrackingSpan GetCurrentSpan()
        {
            return currentSpan;
        }

        public void SetCurrentSpan(ITrackingSpan span)
        {
            currentSpan = span;
        }

        /// <summary>
        /// A lock-free add. The method combines onto the list it last read and stores the result
        /// only if the field still holds that list. If another thread changed it in between, the
        /// loop retries with the new value, so neither change is lost.
        /// </summary>
        internal void AddElementActivated(EventHandler<TrackingSpanEventArgs> handler)
        {
            EventHandler<TrackingSpanEventArgs> current = elementActivated;
            EventHandler<TrackingSpanEventArgs> original;
            do
            {
                original = current;
                EventHandler<TrackingSpanEventArgs> combined = (EventHandler<TrackingSpanEventArgs>)Delegate.Combine(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref elementActivated, combined, original);
            }
            while (current != original);
        }

        /// <summary>
        /// Works the same way as the add. Removing a handler that is not subscribed leaves the list
        /// as it was, and the loop still ends after one pass.
        /// </summary>
        internal void RemoveElementActivated(EventHandler<TrackingSpanEventArgs> handler)
        {
            EventHandler<TrackingSpanEventArgs> current = elementActivated;
            EventHandler<TrackingSpanEventArgs> original;
            do
            {
                original = current;
                EventHandler<TrackingSpanEventArgs> remaining = (EventHandler<TrackingSpanEventArgs>)Delegate.Remove(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref elementActivated, remaining, original);
            }
            while (current != original);
        }

        protected void RaiseElementActivated(ClipboardSource source, ITrackingSpan span)
        {
            // Copying the field first means a handler removed on another thread cannot turn the
            // list null between the check and the call.
            EventHandler<TrackingSpanEventArgs> handler = elementActivated;
            if (handler != null)
            {
                handler(this, new TrackingSpanEventArgs(source, span));
            }
        }

        private void PreviewImage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Marking the tunnelling event handled stops the matching bubbling mouse-down. The
                // click therefore only opens the menu.
                e.Handled = true;
                contextMenu.IsEnabled = true;
                // Anchors the menu below the clicked image. A sender that is not an Image gives a
                // null placement target.
                contextMenu.PlacementTarget = sender as Image;
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                contextMenu.IsOpen = true;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void ContextMenu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // e.Source is the clicked item, reached as the Click event bubbles up to the menu.
                // Only the five item names below raise the event, and any other name is ignored.
                var menuItem = e.Source as MenuItem;
                if (menuItem == null)
                {
                    return;
                }

                switch (menuItem.Name)
                {
                    case "mnuGoToEndTag":
                        // Subscribers run inside this try, so an exception they throw is logged
                        // here instead of reaching the dispatcher.
                        RaiseElementActivated(ClipboardSource.GoToEndTag, GetCurrentSpan());
                        break;

                    case "mnuCut":
                        RaiseElementActivated(ClipboardSource.Cut, GetCurrentSpan());
                        break;

                    case "mnuCopy":
                        RaiseElementActivated(ClipboardSource.Copy, GetCurrentSpan());
                        break;

                    case "mnuDelete":
                        RaiseElementActivated(ClipboardSource.Delete, GetCurrentSpan());
                        break;

                    case "mnuSelect":
                        RaiseElementActivated(ClipboardSource.Select, GetCurrentSpan());
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void HoverTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes each tick one-shot. The IsMouseOver check skips the
            // fade-in if the pointer has already left.
            hoverTimer.Stop();
            if (!IsMouseOver)
            {
                return;
            }

            FadeIn();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The fade-in is not started directly but left to HoverTimer_Tick, after the timer's
            // delay.
            TextHelpers.RestartTimer(hoverTimer);
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Stopping the timer cancels a pending fade-in, so a quick pass over the control does
            // not leave it faded in.
            hoverTimer.Stop();
            FadeOut();
        }

        private void FadeIn()
        {
            // The storyboard is looked up by key. A missing key or a resource that is not a
            // Storyboard is swallowed, so the image simply does not animate.
            try
            {
                ((Storyboard)Resources["storyboardFadeIn"]).Begin();
            }
            catch
            {
            }
        }

        private void FadeOut()
        {
            try
            {
                ((Storyboard)Resources["storyboardFadeOut"]).Begin();
            }
            catch
            {
            }
        }

        internal void ShowBigIcon()
        {
            // The current image is saved so the two-second timer below can put it back.
            ImageSource previousSource = previewImage.Source;
            // Opacity starts at zero so the quick fade-in storyboard has something to animate up
            // from.
            previewImage.Opacity = 0;
            // The file name gets the "_Dark" suffix only for the dark theme. The relative URI is
            // resolved against the application's base location.
            previewImage.Source = new BitmapImage(new Uri("img\\ValidateBig" + (isDarkTheme ? "_Dark" : string.Empty) + ".ico", UriKind.Relative));
            try
            {
                ((Storyboard)Resources["storyboardFadeInQuick"]).Begin();
            }
            catch
            {
            }

            // Each call creates its own timer. The local function stops it on the first tick, so
            // the icon is restored once, two seconds later.
            var fadeTimer = new DispatcherTimer();
            fadeTimer.Interval = new TimeSpan(0, 0, 2);
            fadeTimer.Tick += FadeTimer_Tick;
            fadeTimer.Start();

            // A local function, so it can reach fadeTimer and previousSource without extra fields.
            void FadeTimer_Tick(object sender, EventArgs e)
            {
                fadeTimer.Stop();
                previewImage.Source = previousSource;
                try
                {
                    ((Storyboard)Resources["storyboardFadeOut"]).Begin();
                }
                catch
                {
                }
            }
        }
    }
}
