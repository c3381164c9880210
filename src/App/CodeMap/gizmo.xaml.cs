/*
 * Draws a tinted background for a code element over a tracked span of editor text, and can fade
 * itself out. When the fade ends it raises a completed event. The tint's RGB comes from a shared
 * table keyed by highlight kind, and its alpha comes from the kind and a caller-given opacity. The
 * span, label, context and color are plain fields that callers read or set.
 */
using System;
using SyvoRix.CodeSMART.Features.MethodBlockMarker.UI;
using Microsoft.VisualStudio.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Brushes = System.Windows.Media.Brushes;
using System.Collections.Generic;

namespace App.CodeMap {
	/// <summary>
	/// A gizmo region in the Visual Studio editor.
	/// </summary>
	internal sealed partial class GizmoControl : UserControl {
		/// <summary>
		/// The table is static, so every instance shares it; alpha is set per instance after the
		/// lookup.
		/// </summary>
		private static readonly Dictionary<HighlightColor, Color> ColorsByName = new Dictionary<HighlightColor, Color> { { HighlightColor.Yellow, Color.FromRgb(247, 230, 0) }, { HighlightColor.Green, Color.FromRgb(64, 255, 0) }, { HighlightColor.Cyan, Color.FromRgb(0, 170, 255) }, { HighlightColor.Magenta, Color.FromRgb(255, 0, 255) }, { HighlightColor.Red, Color.FromRgb(255, 80, 32) }, { HighlightColor.Blue, Color.FromRgb(71, 160, 255) }, { HighlightColor.Purple, Color.FromRgb(169, 34, 255) }, { HighlightColor.Gray, Color.FromRgb(93, 93, 93) }, { HighlightColor.ForNavigate, Color.FromRgb(160, 160, 160) }, { HighlightColor.CodeMapHistory, Color.FromRgb(240, 240, 240) } };

		private ITrackingSpan _extent;
		private string _name;
		private CodeModelElement _context;
		private HighlightColor _color;
		private EventHandler _completed;

		public GizmoControl(CodeModelElement context, ITrackingSpan extent, HighlightColor color, byte opacity) {
			try {
				InitializeComponent();

				SetContext(context);
				// In dark theme each construction replaces the two gray entries in the shared
				// table with a darker gray. Later instances keep seeing that value, since nothing
				// restores the light one.
				if (ThemeHelper.IsDarkTheme()) {
					ColorsByName.Remove(HighlightColor.ForNavigate);
					ColorsByName.Add(HighlightColor.ForNavigate, Color.FromRgb(80, 80, 80));

					ColorsByName.Remove(HighlightColor.CodeMapHistory);
					ColorsByName.Add(HighlightColor.CodeMapHistory, Color.FromRgb(80, 80, 80));
				}

				SetHighlightColor(color);

				Color highlightColor;
				// A color missing from the table leaves the default background.
				if (ColorsByName.TryGetValue(color, out highlightColor)) {
					if (color == HighlightColor.CodeMapHistory || color == HighlightColor.ForNavigate) {
						// Opacities above 40 are used as given, and lower ones are multiplied by
						// 1.5 and truncated to a byte. For example, 30 becomes 45 and 25 becomes
						// 37.
						highlightColor.A = (opacity > (byte)40) ? opacity : (byte)((1.5 * opacity > 60.0) ? opacity : 1.5 * opacity);
					} else {
						// All other kinds get a fixed faint alpha of 16, whatever opacity was
						// passed.
						highlightColor.A = (byte)16;
					}
					Background = new SolidColorBrush(highlightColor);
				}
				SetTrackingSpan(extent);
			} catch (Exception e) {
				// Failures are logged and swallowed, so the control can be left without a
				// background or tracking span.
				DebugLog.LogException(e);
			}
		}

		public ITrackingSpan GetTrackingSpan() {
			return _extent;
		}

		public void SetTrackingSpan(ITrackingSpan value) {
			_extent = value;
		}

		public string GetLabel() {
			return _name;
		}

		public void SetLabel(string value) {
			_name = value;
		}

		public CodeModelElement GetContext() {
			return _context;
		}

		private void SetContext(CodeModelElement value) {
			_context = value;
		}

		public HighlightColor GetHighlightColor() {
			return _color;
		}

		public void SetHighlightColor(HighlightColor value) {
			_color = value;
		}

		public void FadeOut() {
			try {
				// Animates Opacity from 1 to 0 over one second; its Completed event is what raises
				// this control's completed event.
				DoubleAnimation anim = new DoubleAnimation(1.0, 0.0, new Duration(new TimeSpan(0, 0, 0, 0, 1000)));
				anim.Completed += new EventHandler(ShellHintWindow_FadeOutCompleted);
				BeginAnimation(UIElement.OpacityProperty, anim);
			} catch (Exception e) {
				DebugLog.LogException(e);
			}
		}

		public void AddCompleted(EventHandler eh) {
			EventHandler handler = _completed;
			EventHandler tempHandler;
			// Same compare-exchange retry loop as the refreshed event uses, so subscriptions from
			// concurrent threads are not lost.
			do {
				tempHandler = handler;
				EventHandler newHandler = (EventHandler) Delegate.Combine(tempHandler, eh);
				handler = System.Threading.Interlocked.CompareExchange(ref _completed, newHandler, tempHandler);
			} while (handler != tempHandler);
		}

		public void RemoveCompleted(EventHandler eh) {
			EventHandler handler = _completed;
			EventHandler tempHandler;
			do {
				tempHandler = handler;
				EventHandler newHandler = (EventHandler) Delegate.Remove(tempHandler, eh);
				handler = System.Threading.Interlocked.CompareExchange(ref _completed, newHandler, tempHandler);
			} while (handler != tempHandler);
		}

		private void HandleFadeOutCompleted() {
			// Reading the field into a local first means a concurrent remove cannot set it to null
			// between the check and the call.
			EventHandler handler = _completed;
			if (handler != null) {
				handler(this, new EventArgs());
			}
		}

		private void ShellHintWindow_FadeOutCompleted(object sender, EventArgs e) {
			HandleFadeOutCompleted();
		}
	}
}
