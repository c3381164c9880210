/*
 * Turns clicks on a WPF popup toolbar's named highlight buttons into a PopupAction and reports it
 * to subscribers through a private event that outside code reaches only via AddSelectionChanged
 * and RemoveSelectionChanged. When the canvas loads, the canvas and border are sized to the
 * toolbar's measured size, and four brush resources are swapped for their light or dark variants.
 * Preview mouse-move events sent to Border_PreviewMouseMove are marked handled. Exceptions in the
 * click and load handlers are logged through DebugLog rather than escaping the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.CodeMap
{
    internal sealed partial class SelectionPopup : UserControl
    {
        /// <summary>
        /// Each value is fixed explicitly, so code that stores or compares these as integers sees
        /// Yellow as 0 through Remove as 6.
        /// </summary>
        public enum PopupAction
        {
            Yellow = 0,
            Green = 1,
            Cyan = 2,
            Magenta = 3,
            Red = 4,
            Gray = 5,
            Remove = 6
        }

        public sealed class PopupActionEventArgs : EventArgs
        {
            public SelectionPopup.PopupAction Action { get; private set; }

            /// <summary>
            /// Would leave Action at its default of Yellow, but it is private, so code outside this
            /// class must pass an action.
            /// </summary>
            private PopupActionEventArgs()
            {
            }

            public PopupActionEventArgs(SelectionPopup.PopupAction action)
            {
                Action = action;
            }
        }

        /// <summary>
        /// Kept private behind the Add and Remove methods, so outside code can subscribe and
        /// unsubscribe but cannot raise or clear the event.
        /// </summary>
        private event EventHandler<SelectionPopup.PopupActionEventArgs> selectionChanged;

        public SelectionPopup()
        {
            InitializeComponent();
        }

        public void AddSelectionChanged(EventHandler<SelectionPopup.PopupActionEventArgs> handler)
        {
            selectionChanged += handler;
        }

        public void RemoveSelectionChanged(EventHandler<SelectionPopup.PopupActionEventArgs> handler)
        {
            selectionChanged -= handler;
        }

        private void RaiseSelectionChanged(SelectionPopup.PopupAction action)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot leave a null delegate being
            // invoked.
            EventHandler<SelectionPopup.PopupActionEventArgs> eventHandler = selectionChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new SelectionPopup.PopupActionEventArgs(action));
            }
        }

        private void ToolBar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // OriginalSource is the element actually clicked within the toolbar, and a click
                // whose source is not a Button is ignored.
                Button button = e.OriginalSource as Button;
                if (button == null)
                {
                    return;
                }
                // With no subscribers the name lookup is skipped entirely and nothing is raised.
                if (selectionChanged != null)
                {
                    // Stays null when the button's name matches none of the seven known names, so
                    // such buttons raise nothing; for example, a button named
                    // "buttonSelHighlightRed" yields Red (4) and raises the event once.
                    SelectionPopup.PopupAction? action = null;
                    string name = button.Name;
                    if (name != null)
                    {
                        if (name == "buttonSelHighlightCyan")
                        {
                            action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Cyan);
                        }
                        else
                        {
                            if (name == "buttonSelHighlightMagenta")
                            {
                                action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Magenta);
                            }
                            else
                            {
                                if (name == "buttonSelHighlightYellow")
                                {
                                    action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Yellow);
                                }
                                else
                                {
                                    if (name == "buttonSelHighlightGreen")
                                    {
                                        action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Green);
                                    }
                                    else
                                    {
                                        if (name == "buttonSelHighlightRed")
                                        {
                                            action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Red);
                                        }
                                        else
                                        {
                                            if (name == "buttonSelHighlightGray")
                                            {
                                                action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Gray);
                                            }
                                            else
                                            {
                                                if (name == "buttonSelHighlightRemove")
                                                {
                                                    action = new SelectionPopup.PopupAction?(SelectionPopup.PopupAction.Remove);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (action.HasValue)
                    {
                        RaiseSelectionChanged(action.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void UpdateLayoutSizes()
        {
            // ActualHeight and ActualWidth hold real values only after layout has run, which is
            // why this is called from the Loaded handler; before layout both are 0.
            highlightCanvas.Height = highlightToolBar.ActualHeight;
            selectionBorder.Width = highlightToolBar.ActualWidth;
        }

        /// <summary>
        /// A failure in sizing or theming is logged here, and the popup keeps whatever sizes and
        /// brushes it already had.
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateLayoutSizes();
                ApplyTheme();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void Border_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Marking the preview event handled means handlers further along the route, and the
            // paired MouseMove event, treat this mouse movement as already handled.
            e.Handled = true;
        }

        private void ApplyTheme()
        {
            // The suffix is chosen once, so all four brushes come from the same theme.
            string text = (!ThemeHelper.IsDarkTheme()) ? "_LT" : "_DK";
            SetThemeResource("mainBkgBrush", text);
            SetThemeResource("mainBorderBrush", text);
            SetThemeResource("toolbarButtonHoverBrush", text);
            SetThemeResource("toolbarButtonPressedBrush", text);
        }

        private void SetThemeResource(string key, string suffix)
        {
            // Replaces the plain key with the entry stored under the suffixed key. For example, in
            // the dark theme "mainBkgBrush" takes the value held under "mainBkgBrush_DK". If the
            // suffixed key is absent, the dictionary indexer returns null, and that null is
            // stored.
            base.Resources[key] = base.Resources[string.Format("{0}{1}", key, suffix)];
        }
    }
}
