/*
 * Code-behind for the results tree, which moves an editor view to the code blocks the user picks.
 * A left click on a non-root item scrolls to its location, moves the caret there and focuses the
 * editor. A right click on an item's expand/collapse image flips that item's expanded state. Both
 * handlers log any exception instead of letting it escape the WPF event.
 */
namespace SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results {
	using App.CodeMap;
	using SyvoRix.CodeSMART.Helpers;
	using SyvoRix.CodeSMART.Helpers.UI;
	using CodeFlowExplorer;
	using Microsoft.VisualStudio.Text;
	using Microsoft.VisualStudio.Text.Editor;
	using System;
	using System.Runtime.InteropServices;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	/// <summary>
	/// Interaction logic for ToolWindow.xaml
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	public partial class ToolWindow : ToolWindowBase {
		/// <summary>
		/// Editor view that left clicks navigate in. It must be set before a non-root item can be
		/// clicked, because tree1_MouseDown uses it with no null check.
		/// </summary>
		public IWpfTextView textView;

		public ToolWindow()
			: base(1) {
			InitializeComponent();
			try {
				resultsTree.Focus();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		void tree1_MouseDown(object sender, MouseButtonEventArgs e) {
			try {
				if (e.ChangedButton == MouseButton.Left) {
					var selectedTreeItem = (resultsTree.SelectedItem as CodeBlockItem);
					// Root entries only show the method name and have no location to go to, so
					// they are ignored.
					if (selectedTreeItem == null || selectedTreeItem.IsMethodNameAtRoot) {
						return;
					}

					if (selectedTreeItem != null && !selectedTreeItem.IsMethodNameAtRoot) {
						e.Handled = true;

						// The tracked location is resolved against the buffer's current snapshot,
						// so the caret lands at the right place even after edits.
						var point = selectedTreeItem.Location.GetPoint(selectedTreeItem.Location.TextBuffer.CurrentSnapshot);
						textView.ViewScroller.EnsureSpanVisible(new SnapshotSpan(point, 1));
						textView.Caret.MoveTo(point);

						// The editor gets focus only when it lacks it, so typing can continue at
						// the new caret position.
						if (!textView.HasAggregateFocus) {
							textView.VisualElement.Focus();
						}
					}
				}
			}
			catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}

		void tree1_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
			try {
				var imageExpandCollapse = e.OriginalSource as Image;
				if (imageExpandCollapse != null) {
					// Only the element named "imageExpandCollapse" toggles. A right click anywhere
					// else on the row keeps its normal behaviour.
					if (imageExpandCollapse.Name.Equals("imageExpandCollapse")) {
						e.Handled = true;

						var treeItem = imageExpandCollapse.DataContext as CodeBlockItem;
						if (treeItem == null) {
							return;
						}

						treeItem.IsExpanded = !treeItem.IsExpanded;
					}
				}
			}
			catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}
	}
}
