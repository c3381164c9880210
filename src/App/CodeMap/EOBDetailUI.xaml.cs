/*
 * Shows a hover-highlighted detail panel that carries an editor tracking span and reports it to
 * subscribers when its label is clicked. The constructor stores the span and sets up a 200 ms
 * hover timer, which stays stopped until the pointer enters. Entering restarts the timer, and its
 * tick fades the highlight in only if the pointer is still over the control. Leaving stops the
 * timer and fades the highlight out. ApplyOpacityResources fills the opacity and brush resources
 * that the markup uses, scaled by the user's EOB opacity setting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.EVE;

namespace App.CodeMap {

    /// <summary>
    /// Interaction logic for EOBDetailUI.xaml
    /// </summary>
    internal sealed partial class EobDetailPanel : UserControl {

        /// <summary>
        /// Delays the fade-in, so a pointer that only passes briefly over the panel never starts
        /// it.
        /// </summary>
        private DispatcherTimer timerMouseLeave;

        /// <summary>
        /// Span reported on navigation; it can be replaced at any time through SetTrackingSpan.
        /// </summary>
        private ITrackingSpan span;

        /// <summary>
        /// Multicast delegate that AddSpanChangedHandler and RemoveSpanChangedHandler combine and
        /// remove by hand.
        /// </summary>
        private EventHandler<TrackingSpanEventArgs> navigate;

        internal sealed partial class TrackingSpanEventArgs: EventArgs {

            /// <summary>
            /// Set only from the constructor, so each event argument keeps the span it was raised
            /// with.
            /// </summary>
            private ITrackingSpan span;

            public TrackingSpanEventArgs(ITrackingSpan sp) {
                SetSpan(sp);
            }

            public ITrackingSpan GetTrackingSpan() {
                return span;
            }

            private void SetSpan(ITrackingSpan value) {
                span=value;
            }
        }

        public EobDetailPanel(ITrackingSpan sp) {
            this.InitializeComponent();

            SetTrackingSpan(sp);

            timerMouseLeave=new DispatcherTimer();
            timerMouseLeave.Interval=new TimeSpan(0, 0, 0, 0, 200);
            timerMouseLeave.Tick+=new EventHandler(timerMouseLeave_Tick);
            // The timer is left stopped here; only UserControl_MouseEnter starts it.
            timerMouseLeave.Stop();
        }

        /// <summary>
        /// Gets the span.
        /// </summary>
        public ITrackingSpan GetTrackingSpan() {
            return span;
        }

        public void SetTrackingSpan(ITrackingSpan value) {
            span=value;
        }

        public void AddSpanChangedHandler(EventHandler<TrackingSpanEventArgs> handler) {
            navigate=(EventHandler<TrackingSpanEventArgs>)System.Delegate.Combine(navigate, handler);
        }

        public void RemoveSpanChangedHandler(EventHandler<TrackingSpanEventArgs> handler) {
            navigate=(EventHandler<TrackingSpanEventArgs>)System.Delegate.Remove(navigate, handler);
        }

        private void DoNavigate(ITrackingSpan span) {
            // Copying to a local means a handler removed between the check and the call cannot
            // leave a null delegate to invoke.
            var handler=navigate;
            if(handler!=null) {
                handler(this, new TrackingSpanEventArgs(span));
            }
        }

        private void lblLine_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                // Marking the preview handled before navigating stops the tunnelling click from
                // reaching child elements and the bubbling MouseLeftButtonDown. Any exception from
                // a subscriber is logged and not rethrown.
                e.Handled=true;
                DoNavigate(GetTrackingSpan());
            }
            catch(Exception ex) {
                DebugLog.LogException(ex);
            }
        }

        internal void ApplyOpacityResources() {
            const double ParamInfoOpacity_Proportion=0.35;
            const double HighOpacity=0.8;
            // Worked example: a setting of 50 gives 0.8 * 50 / 100 = 0.4 base opacity. The
            // multiply runs first in double, so no integer division occurs.
            double baseOpacity=HighOpacity*Settings.Default.EVE_EobOpacity/100;  //Proportion 80%
            double hotspotOpacity=baseOpacity;

            this.Resources["NameBaseOpacity"]=baseOpacity;
            this.Resources["NameHighOpacity"]=HighOpacity;
            // Parameter info uses 35% of the name opacities; with a base of 0.4 that gives 0.14,
            // and the high value becomes 0.28.
            this.Resources["ParamInfoBaseOpacity"]=baseOpacity*ParamInfoOpacity_Proportion;
            this.Resources["ParamInfoHighOpacity"]=HighOpacity*ParamInfoOpacity_Proportion;
            // A lighter red is used on dark themes and a deeper red on light ones.
            this.Resources["HotspotBrush"]=(SolidColorBrush)new BrushConverter().ConvertFrom(ThemeHelper.IsDarkTheme() ? "#ff6060" : "#ef0000");
            this.Resources["HotspotBaseOpacity"]=hotspotOpacity;
        }

        private void ShowHighlight() {
            // If a resource is missing or is not a Storyboard, the cast yields null and Begin
            // throws. That exception is swallowed, so the storyboards after it do not start.
            try {
                (this.Resources["storyboardFadeIn"] as Storyboard).Begin();
                (this.Resources["storyboardFadeIn2"] as Storyboard).Begin();
                (this.Resources["storyboardFadeIn3"] as Storyboard).Begin();
            }
            catch { }
        }

        private void DisableHighlight() {
            try {
                (this.Resources["storyboardFadeOut"] as Storyboard).Begin();
                (this.Resources["storyboardFadeOut2"] as Storyboard).Begin();
                (this.Resources["storyboardFadeOut3"] as Storyboard).Begin();
            }
            catch { }
        }

        /// <summary>
        /// The timer fires once per hover because it stops itself on each tick. IsMouseOver is
        /// checked again in case the pointer left without a MouseLeave clearing the state.
        /// </summary>
        private void timerMouseLeave_Tick(object sender, EventArgs e) {
            timerMouseLeave.Stop();
            if(this.IsMouseOver) {
                ShowHighlight();
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e) {
            // Every entry starts the full 200 ms delay again, so fast re-entries push the fade-in
            // back.
            TextHelpers.RestartTimer(timerMouseLeave);
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e) {
            // Stopping first keeps a pending tick from fading the highlight back in after the
            // fade-out starts.
            timerMouseLeave.Stop();
            DisableHighlight();
        }
    }
}
