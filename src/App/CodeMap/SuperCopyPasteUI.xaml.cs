/*
 * Hosts the history panel. A toggle icon expands or collapses the item list, and ApplyTheme copies
 * light or dark brushes, the icon and the editor font size into the control's resources.
 * Subscribers to the refreshed event are notified after each toggle click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.CodeMap {
	/// <summary>
	/// User control displaying the SuperCopyPaste history interface.
	/// </summary>
	internal sealed partial class SuperCopyPasteWindow : UserControl {

		private readonly RecentItemsHistory _superCopyPasteProvider;
		/// <summary>
		/// Delegate chain for the refreshed event, changed only through AddRefreshed and
		/// RemoveRefreshed.
		/// </summary>
		private EventHandler _refreshed;

		public SuperCopyPasteWindow(RecentItemsHistory provider) {
			InitializeComponent();
			_superCopyPasteProvider = provider;
		}

		public void AddRefreshed(EventHandler eh) {
			EventHandler handler = _refreshed;
			EventHandler tempHandler;
			// This is a lock-free subscribe: it combines onto a snapshot and publishes the result
			// only if the field still holds that snapshot, otherwise it retries with the newer
			// value.
			do {
				tempHandler = handler;
				EventHandler newHandler = (EventHandler) Delegate.Combine(tempHandler, eh);
				handler = System.Threading.Interlocked.CompareExchange(ref _refreshed, newHandler, tempHandler);
			} while (handler != tempHandler);
		}

		public void RemoveRefreshed(EventHandler eh) {
			EventHandler handler = _refreshed;
			EventHandler tempHandler;
			// Same retry loop as AddRefreshed, removing instead of combining.
			do {
				tempHandler = handler;
				EventHandler newHandler = (EventHandler) Delegate.Remove(tempHandler, eh);
				handler = System.Threading.Interlocked.CompareExchange(ref _refreshed, newHandler, tempHandler);
			} while (handler != tempHandler);
		}

		private void BtnPlusMinusSign_MouseDown(object sender, MouseButtonEventArgs e) {
			e.Handled = true;
			// The toggle's flag is true while the list is shown, so a click in that state
			// collapses the list and clears the flag.
			if (historyToggle.GetMinimized()) {
				historyToggle.SetMinimized(false);
				itemList.Visibility = Visibility.Collapsed;

				UpdateLayout();
			} else {
				// Opening is refused when the provider holds no items: the empty-text message is
				// shown instead and the flag stays false.
				if (_superCopyPasteProvider.Items.Count > 0) {
					historyToggle.SetMinimized(true);
					emptyText.Visibility = Visibility.Collapsed;
					itemList.Visibility = Visibility.Visible;

					UpdateLayout();
				} else {
					// no items in list.
					emptyText.Visibility = Visibility.Visible;
				}
			}

			// Subscribers are notified after every click, including the refused case.
			HandleGetSelectedItem();
		}

		/// <summary>
		///   Applies the user interface's theme resources.
		///   <list type="table">
		///     <listheader>
		///       <term>Term</term>
		///       <description>Description</description>
		///     </listheader>
		///     <item>
		///       <term>Light</term>
		///       <description>Light mode / day light mode resources</description>
		///     </item>
		///     <item>
		///       <term>Dark</term>
		///       <description>Dark mode / night time mode resources</description>
		///     </item>
		///   </list>
		/// </summary>
		public void ApplyTheme() {
			bool isInDarkMode = ThemeHelper.IsDarkTheme();
			string themeSuffix = isInDarkMode ? "_DK" : "_LT";

			MapColor("backgroundBrush", themeSuffix);
			MapColor("borderBrush", themeSuffix);
			MapColor("listTextBackgroundBrush", themeSuffix);
			MapColor("listTextBrush", themeSuffix);

			historyToggle.SetDarkTheme(isInDarkMode);
			historyToggle.RefreshIcon();

			// A non-positive font size leaves the existing fontSize resource unchanged.
			if (PackageServices.GetEditorFontSize() > 0) {
				Resources["fontSize"] = PackageServices.GetEditorFontSize();
			}
		}

		private void MapColor(string colorName, string themeSuffix) {
			// For example, in dark mode backgroundBrush is overwritten with the resource stored
			// under backgroundBrush_DK.
			Resources[colorName] = Resources[colorName + themeSuffix];
		}

		#region Event Handlers
		private void HandleGetSelectedItem() {
			EventHandler handler = _refreshed;
			if (handler != null) {
				handler(this, new EventArgs());
			}
		}
		#endregion Event Handlers
	}
}
