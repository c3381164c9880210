/*
 * Draws a thin column of clickable markers on a canvas, one for each text span passed to
 * AddMarker, and raises spanClicked with a marker's span when it is clicked. Callers usually clear
 * the markers and add them again at pixel offsets they have already computed. Marker colours are
 * chosen by ScrollMapKind, and the background follows the theme. The colours are set again
 * whenever the package reports changed options, which is why the subscription made in the
 * constructor must be removed through DetachFromOptions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.ScrollMap.UI;

namespace App.CodeMap
{
    internal sealed partial class ScrollMapView : UserControl
    {
        /// <summary>
        /// Indexed by the numeric value of ScrollMapKind, so only kinds 0 to 3 have a brush.
        /// </summary>
        private SolidColorBrush[] markerBrushes;
        private Thickness markerThickness = new Thickness(1);
        private SolidColorBrush backgroundBrush;
        private EventHandler<SpanClickEventArgs> spanClicked;

        public ScrollMapView()
        {
            InitializeComponent();
            ApplyColors();
            // The handler is attached to a package-wide service; the margin detaches it when its
            // view closes, so the service does not keep this view alive.
            PackageServices.GetPackage().VsOptionsChanged += OnVsOptionsChanged;
        }

        public void DetachFromOptions()
        {
            PackageServices.GetPackage().VsOptionsChanged -= OnVsOptionsChanged;
        }

        private void OnVsOptionsChanged(object sender, EventArgs e)
        {
            ApplyColors();
        }

        private void ApplyColors()
        {
            // The marker brushes are the same whatever the theme. A new array affects only markers
            // added later, because existing markers keep the brush objects they were given.
            markerBrushes = new[]
                        {
                            new SolidColorBrush(Color.FromArgb(255, 220, 187, 68)),
                            new SolidColorBrush(Color.FromArgb(255, 0, 175, 0)),
                            new SolidColorBrush(Color.FromArgb(255, 114, 183, 137)),
                            new SolidColorBrush(Color.FromArgb(255, 0, 255, 0))
                        };
            // The dark theme gets an opaque dark gray. The light theme gets a light gray at alpha
            // 176, so the content behind shows through a little.
            if (ThemeHelper.IsDarkTheme())
            {
                backgroundBrush = new SolidColorBrush(Color.FromRgb(62, 62, 66));
            }
            else
            {
                backgroundBrush = new SolidColorBrush(Color.FromArgb(176, 238, 238, 238));
            }

            markerCanvas.Background = backgroundBrush;
        }

        public void ClearMarkers()
        {
            try
            {
                markerCanvas.Children.Clear();
                // Forces a layout pass at once, so the canvas shows no markers before any new ones
                // are added.
                UpdateLayout();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        public void AddMarker(double top, double bottom, ITrackingSpan span, ScrollMapKind kind, string title, string details)
        {
            try
            {
                var marker = new Border();
                // The height comes from the two offsets. With top 100 and bottom 101 it is 1,
                // which SetupMarker raises to 3. A kind with no brush throws, the exception is
                // logged below, and the marker is not added.
                SetupMarker(marker, bottom - top, top, kind, title, details);
                // The span is stored on the marker itself, so the shared click handler can find it
                // without a lookup table.
                marker.Tag = span;
                marker.MouseLeftButtonUp += Marker_MouseLeftButtonUp;
                marker.Cursor = Cursors.Hand;
                markerCanvas.Children.Add(marker);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// A lock-free add. If another thread changed the list after it was read, the loop retries,
        /// so neither change is lost.
        /// </summary>
        public void AddSpanClicked(EventHandler<SpanClickEventArgs> handler)
        {
            EventHandler<SpanClickEventArgs> current = spanClicked;
            EventHandler<SpanClickEventArgs> original;
            do
            {
                original = current;
                EventHandler<SpanClickEventArgs> combined = (EventHandler<SpanClickEventArgs>)Delegate.Combine(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref spanClicked, combined, original);
            }
            while (current != original);
        }

        /// <summary>
        /// Removing a handler that is not subscribed leaves the list unchanged.
        /// </summary>
        public void RemoveSpanClicked(EventHandler<SpanClickEventArgs> handler)
        {
            EventHandler<SpanClickEventArgs> current = spanClicked;
            EventHandler<SpanClickEventArgs> original;
            do
            {
                original = current;
                EventHandler<SpanClickEventArgs> remaining = (EventHandler<SpanClickEventArgs>)Delegate.Remove(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref spanClicked, remaining, original);
            }
            while (current != original);
        }

        private void OnSpanClicked(ITrackingSpan span)
        {
            // The local copy means a handler removed on another thread cannot make the list null
            // between the check and the call.
            EventHandler<SpanClickEventArgs> handler = spanClicked;
            if (handler != null)
            {
                handler(this, new SpanClickEventArgs(span));
            }
        }

        private void Marker_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var marker = sender as Border;
                if (marker == null)
                {
                    return;
                }

                // Markers whose Tag is not an ITrackingSpan, including a null span, raise nothing.
                var span = marker.Tag as ITrackingSpan;
                if (span != null)
                {
                    OnSpanClicked(span);
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void SetupMarker(Border marker, double height, double top, ScrollMapKind kind, string title, string details)
        {
            marker.Width = 5;
            // A minimum height of 3 keeps very short spans visible and clickable. This also covers
            // a bottom above the top, which would otherwise give a negative height.
            if (height <= 3)
            {
                height = 3;
            }

            marker.Height = height;
            // Border and background share one brush, so the 1-pixel border adds no second colour.
            marker.BorderBrush = marker.Background = markerBrushes[(int)kind];
            marker.BorderThickness = markerThickness;
            // The tooltip shows the title on one line and the details in parentheses on the next.
            marker.ToolTip = string.Format("{0}\n({1})", title, details);
            // With width 5 at left 1, every marker covers pixels 1 to 5 of the canvas.
            Canvas.SetLeft(marker, 1);
            Canvas.SetTop(marker, top);
        }

        #region Nested type: SpanClickEventArgs

        public sealed partial class SpanClickEventArgs : EventArgs
        {
            /// <summary>
            /// Set only in the constructor, so the event data cannot change once it is raised.
            /// </summary>
            private ITrackingSpan span;

            public SpanClickEventArgs(ITrackingSpan span)
            {
                SetSpan(span);
            }

            /// <summary>
            /// The span of the clicked marker, tracked from the snapshot it was drawn on.
            /// </summary>
            public ITrackingSpan GetTrackingSpan()
            {
                return span;
            }

            private void SetSpan(ITrackingSpan value)
            {
                span = value;
            }
        }

        #endregion
    }
}
