/*
 * A WPF control that shows recent items in a drop-down, opens it when the pointer rests on it,
 * closes it after the pointer moves off, and turns clicks into events for its host. Mouse handlers
 * on the border and the popup start and stop three dispatcher timers, and hovering only counts
 * while this process owns the foreground window. An item is reported through ItemSelected, either
 * from the combo box selection or from a mouse press handled after a short delay. Pressing a pin
 * element flips IsPinned and raises PinToggled instead of selecting the item.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Task = System.Threading.Tasks.Task;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace App.CodeMap
{
	/// <summary>
	/// Interaction logic for GlobalHistoryUI.xaml
	/// </summary>
	internal sealed partial class HistoryView : UserControl
	{
		internal event EventHandler<ItemActivatedArgs> ItemSelected;
		internal event EventHandler PinToggled;
		public event EventHandler DropDownShown;
		public event EventHandler ClearAllRequested;
		private DispatcherTimer timerMouseOver;
		private DispatcherTimer timerMouseOut;
		private DispatcherTimer timerMouseDown;
		private RecentItem _ItemMouseUp;

		public HistoryView(IWpfTextView view)
		{
			InitializeComponent();
			
			// Stores the system control-text colour as a resource, so a selected entry's
			// foreground follows the system theme.
			Resources["colorForegroundSelected"] = SystemColors.ControlTextBrush.Color;
			
			InitTimers();
		}
		
		
		internal void RaiseItemSelected(RecentItem info)
		{
			var handler = ItemSelected;
			if (handler != null)
			{
				handler(this, new ItemActivatedArgs(info));
			}
		}
		
		internal void RaisePinToggled()
		{
			var handler = PinToggled;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void RaiseDropDownShown()
		{
			var handler = DropDownShown;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
		
		private void RaiseClearAllRequested()
		{
			var handler = ClearAllRequested;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
		
		private void InitTimers()
		{
			// Hover delay of 250 ms at idle priority, so a pointer that only passes over the
			// border does not open the list.
			timerMouseOver = new DispatcherTimer(TimeSpan.FromMilliseconds(250), 
			                                     DispatcherPriority.ApplicationIdle, 
			                                     timerMouseOver_Tick,
			                                     Dispatcher.CurrentDispatcher);
			// The DispatcherTimer constructor that takes a callback starts the timer at once, so
			// it is stopped here until a mouse event needs it.
			timerMouseOver.Stop();
			
			timerMouseOut = new DispatcherTimer(TimeSpan.FromMilliseconds(1000),
			                                    DispatcherPriority.ApplicationIdle, 
			                                    timerMouseOut_Tick,
			                                    Dispatcher.CurrentDispatcher);
			timerMouseOut.Stop();
		}
		
		private void timerMouseOver_Tick(object sender, EventArgs e)
		{
			if (timerMouseOver.IsEnabled)
			{
				timerMouseOver.Stop();
			}
			// The list opens only if the pointer is still over the border when the delay ends.
			if (!HistoryComboBox.IsDropDownOpen && HoverBorder.IsMouseOver)
			{
				HistoryComboBox.IsDropDownOpen = true;
			}
		}

		private void timerMouseOut_Tick(object sender, EventArgs e)
		{
			if (timerMouseOut.IsEnabled)
			{
				timerMouseOut.Stop();
			}
			if (HistoryComboBox.IsDropDownOpen)
			{
				HistoryComboBox.IsDropDownOpen = false;
			}
		}

		[DllImport("user32.dll")]
		static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll", SetLastError = true)]
		static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		/// <summary>
		/// True when the foreground window belongs to this process, so hovering over an inactive
		/// window never opens the list.
		/// </summary>
		private bool PID_Param()
		{
			var activeWindow = GetForegroundWindow();
			uint foregroundPID;
			GetWindowThreadProcessId(activeWindow, out foregroundPID);
			return foregroundPID == Process.GetCurrentProcess().Id;
		}

		private void border_MouseEnter(object sender, MouseEventArgs e)
		{
			// A timer that is already running is not restarted, so repeated enter events do not
			// push back the opening.
			if (PID_Param() && !HistoryComboBox.IsDropDownOpen && !timerMouseOver.IsEnabled)
			{
				timerMouseOut.Stop();
				TextHelpers.RestartTimer(timerMouseOver);
			}
		}
		
		private void border_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			var cb = e.OriginalSource as System.Windows.Controls.ComboBox;
			// Moves whose original source is the combo box itself start the one-second close
			// timer. Any other move, while the list is closed, restarts the hover delay.
			if (cb != null && cb == this.HistoryComboBox)
			{
				if (!timerMouseOut.IsEnabled)
				{
					timerMouseOut.Start();
				}
			}
			else if (PID_Param() && !HistoryComboBox.IsDropDownOpen)
				TextHelpers.RestartTimer(timerMouseOver);
		}
		
		private void popup_MouseEnter(object sender, MouseEventArgs e)
		{
			// Entering the popup cancels a pending close, so the list stays open while the pointer
			// is inside it.
			if (timerMouseOut.IsEnabled)
			{
				timerMouseOut.Stop();
			}
		}
		
		private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Only the first added item is used. An empty change, or one that is not a
				// RecentItem, is ignored, and exceptions are logged instead of being thrown.
				if (e.AddedItems == null || e.AddedItems.Count == 0)
					return;
				var info = e.AddedItems[0] as RecentItem;
				if (info == null)
					return;
				
				RaiseItemSelected(info);
			}
			catch (Exception ex)
			{
				DebugLog.LogException(ex);
			}
		}
		
		private void comboBox_DropDownOpened(object sender, EventArgs e)
		{
			RaiseDropDownShown();
		}

		private void ContextMenu_Click(object sender, RoutedEventArgs e)
		{
			var menuItem = e.OriginalSource as MenuItem;
			if (menuItem == null)
				return;
			var menuName = menuItem.Name;
			// Only the menu item named mnuClearAll triggers an action.
			if (menuName == "mnuClearAll")
			{
				RaiseClearAllRequested();
			}
		}

		private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			var uiElement = e.OriginalSource as FrameworkElement;
			if (uiElement == null)
				return;
			var selectedItem = uiElement.DataContext as RecentItem;
			if (selectedItem == null)
				return;
			
            if (uiElement.Name.Equals("imgPin")||uiElement.Name.Equals("borderPin"))
			{
				// Marking the press handled keeps the combo box from also treating it as a
				// selection.
				e.Handled = true;
				selectedItem.IsPinned = !selectedItem.IsPinned;
				RaisePinToggled();
			}
			else
			{
				// The first press creates the 200 ms timer, which starts straight away, and later
				// presses restart it if it is idle. A second press inside that window only
				// replaces the stored item.
				_ItemMouseUp = selectedItem;
				if (timerMouseDown == null)
				{
					timerMouseDown = new DispatcherTimer(TimeSpan.FromMilliseconds(200), 
					                                     DispatcherPriority.Input, 
					                                     timerMouseDown_Tick,
					                                     Dispatcher.CurrentDispatcher);
				}
				else
				{
					if (!timerMouseDown.IsEnabled)
						timerMouseDown.Start();
				}
			}
		}

		private void timerMouseDown_Tick(object sender, EventArgs e)
		{
			// Works as a one-shot: it stops, reports the stored item once, and clears it.
			timerMouseDown.Stop();
			var selectedItem = _ItemMouseUp;
			if (selectedItem != null)
			{
				RaiseItemSelected(selectedItem);
				_ItemMouseUp = null;
			}
		}

		private void border_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Every mouse release inside the border is marked handled, so only the press logic
			// above decides what happens.
			e.Handled = true;
		}

		internal sealed partial class ItemActivatedArgs : EventArgs
		{
			/// <summary>
			/// Holds the item that was activated; SetItem can replace it after construction.
			/// </summary>
			private RecentItem item;

			public ItemActivatedArgs(RecentItem item)
			{
				SetItem(item);
			}

			public RecentItem GetItem()
			{
				return item;
			}

			public void SetItem(RecentItem value)
			{
				item = value;
			}
		}
	}
}
