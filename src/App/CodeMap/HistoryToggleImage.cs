/*
 * Shows a 9-by-9 history toggle icon whose image file is chosen from two flags, minimized state
 * and dark theme. Callers set the flags and then call RefreshIcon, because the setters alone do
 * not change the displayed image.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App.CodeMap {
	internal sealed class HistoryToggleImage : Image {
		private bool _isMinimized;
		private bool _usingDarkMode;

		public HistoryToggleImage() {
			Width = 9;
			Height = 9;
		}

		public bool GetMinimized() {
			return _isMinimized;
		}

		public void SetMinimized(bool value) {
			_isMinimized = value;
		}

		public bool GetDarkTheme() {
			return _usingDarkMode;
		}

		public void SetDarkTheme(bool value) {
			_usingDarkMode = value;
		}

		public void RefreshIcon() {
			// For example, minimized and dark gives the relative URI img\hist-minimize-DK.png. If
			// loading fails, the error is logged and Source keeps its previous image.
			string sourceDirectory = "img\\hist-" + (GetMinimized() ? "minimize-" : "maximize-") + (GetDarkTheme() ? "DK" : "LT") + ".png";

			try {
				Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(sourceDirectory, UriKind.Relative));
			}
			catch (Exception e) {
				DebugLog.LogException(e);
			}
		}
	}
}
