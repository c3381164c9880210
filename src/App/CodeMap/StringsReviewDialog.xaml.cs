/*
 * Shows a scope-picking dialog that restores the last scope and window position from its settings
 * and disables scopes that do not fit the current environment. Confirming saves the scope and
 * position, hides the window and raises Find with a new StringsReviewEventArgs built without any
 * dialog values. Cancelling saves only the position, hides the window and raises Cancel.
 * Subscribers attach through the lock-free add and remove methods and must be registered before a
 * button press to be notified.
 */
using System;

using System.Windows;
using System.Windows.Threading;
using Microsoft.VisualStudio.PlatformUI;
using Settings = SyvoRix.CodeSMART.Features.StringsReview.Settings;

namespace App.CodeMap
{
    internal sealed partial class StringsReviewDialog : DialogWindow
    {
        /// <summary>
        /// Subscribers run by OnReviewRequested after the confirm button has hidden the dialog.
        /// </summary>
        private EventHandler<StringsReviewEventArgs> Find;
        private EventHandler Cancel;

        public StringsReviewDialog(string name, int tabId, int tabMaxCount)
        {
            InitializeComponent();

            // Setup errors are logged and skip the remaining steps, including the saved position
            // and the initial focus.
            try
            {
                // Scope buttons are disabled in steps: no code element disables the code element,
                // no active document also disables the active document, and no projects also
                // disables the project. The solution always stays available.
                if (CodeElementFinder.FindElementAtActivePoint(PackageServices.GetDte().ActiveDocument) == null)
                {
                    scopeActiveDocument.IsEnabled = false;

                    EnvDTE.Document activeDocument = null;

                    try
                    {
                        // An exception while reading ActiveDocument counts as no active document.
                        activeDocument = PackageServices.GetDte().ActiveDocument;
                    }
                    catch
                    {
                    }

                    if (activeDocument == null)
                    {
                        scopeOpenDocuments.IsEnabled = false;

                        bool hasProjects = false;

                        try
                        {
                            // A non-Array result makes the as cast null and the Length access
                            // throw; the catch then leaves hasProjects false.
                            hasProjects = (PackageServices.GetDte().ActiveSolutionProjects as Array).Length > 0;
                        }
                        catch
                        {
                        }

                        if (!hasProjects)
                        {
                            scopeSolution.IsEnabled = false;
                        }
                    }
                }

                // Scope codes are those of StringsReviewScope: 0 = code element at the caret, 1 = active
                // document, 2 = its project, 3 = solution. An unknown value leaves all scope
                // buttons unchecked.
                switch (Settings.Default.StrRev_LastScope)
                {
                    case 0: scopeActiveDocument.IsChecked = true; break;
                    case 1: scopeOpenDocuments.IsChecked = true; break;
                    case 2: scopeSolution.IsChecked = true; break;
                    case 3: scopeAllFiles.IsChecked = true; break;
                }

                // These checks must keep this order so that a disabled choice falls through to the
                // next one, ending at the solution.
                if ((bool)scopeActiveDocument.IsChecked && !scopeActiveDocument.IsEnabled)
                {
                    scopeOpenDocuments.IsChecked = true;
                }

                if ((bool)scopeOpenDocuments.IsChecked && !scopeOpenDocuments.IsEnabled)
                {
                    scopeSolution.IsChecked = true;
                }

                if ((bool)scopeSolution.IsChecked && !scopeSolution.IsEnabled)
                {
                    scopeAllFiles.IsChecked = true;
                }

                // A stored -1000 in either coordinate keeps the default startup location.
                if (Settings.Default.StrRev_DialogX != -1000 && Settings.Default.StrRev_DialogY != -1000)
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    Left = Settings.Default.StrRev_DialogX;
                    Top = Settings.Default.StrRev_DialogY;
                }

                // Focus starts on the confirm button, so the restored scope can be accepted
                // directly.
                confirmButton.Focus();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        } /* end-constructor */

        // ##
        // ## Events
        // ##

		public void AddFindEventHandler(EventHandler<StringsReviewEventArgs> handler)
		{
			EventHandler<StringsReviewEventArgs> originalHandler;
			EventHandler<StringsReviewEventArgs> combinedHandler;

			do
			{
				// Retries until Find still equals the snapshot the combined delegate was built
				// from, so concurrent adds or removes are not lost.
				originalHandler = Find;
				combinedHandler = (EventHandler<StringsReviewEventArgs>)System.Delegate.Combine(originalHandler, handler);
			}
			while (originalHandler != System.Threading.Interlocked.CompareExchange(ref Find, combinedHandler, originalHandler));
		}

		public void RemoveFindEventHandler(EventHandler<StringsReviewEventArgs> handler)
		{
			EventHandler<StringsReviewEventArgs> originalHandler;
			EventHandler<StringsReviewEventArgs> combinedHandler;

			do
			{
				originalHandler = Find;
				// Removing an absent handler leaves Find unchanged; removing the last one sets it
				// to null, which OnReviewRequested treats as having no subscribers.
				combinedHandler = (EventHandler<StringsReviewEventArgs>)System.Delegate.Remove(originalHandler, handler);
			}
			while (originalHandler != System.Threading.Interlocked.CompareExchange(ref Find, combinedHandler, originalHandler));
		}

		protected void OnReviewRequested()
		{
			if (Find != null)
			{
				Find(this, new StringsReviewEventArgs());
			}
		}

		public void AddClosedHandler(EventHandler handler)
		{
			EventHandler originalHandler;
			EventHandler combinedHandler;

			do
			{
				originalHandler = Cancel;
				// Same compare-exchange loop, applied to the Cancel subscribers.
				combinedHandler = (EventHandler)System.Delegate.Combine(originalHandler, handler);
			}
			while (originalHandler != System.Threading.Interlocked.CompareExchange(ref Cancel, combinedHandler, originalHandler));
		}

		public void RemoveClosedHandler(EventHandler handler)
		{
			EventHandler originalHandler;
			EventHandler combinedHandler;

			do
			{
				originalHandler = Cancel;
				combinedHandler = (EventHandler)System.Delegate.Remove(originalHandler, handler);
			}
			while (originalHandler != System.Threading.Interlocked.CompareExchange(ref Cancel, combinedHandler, originalHandler));
		}

		protected void OnClosed()
		{
			if (Cancel != null)
			{
				Cancel(this, new EventArgs());
			}
		}

        // ##
        // ## Methods
        // ##

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An unchecked set of scope buttons is saved as 3 (solution).
                Settings.Default.StrRev_LastScope = (bool)scopeActiveDocument.IsChecked ? 0 : (bool)scopeOpenDocuments.IsChecked ? 1 : (bool)scopeSolution.IsChecked ? 2 : 3;
                Settings.Default.StrRev_DialogX = Left;
                Settings.Default.StrRev_DialogY = Top;

                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            // The window is hidden before OnReviewRequested, so subscribers run with it out of
            // view; a failed save is logged and the review still starts.
            try
            {
                Hide();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            OnReviewRequested();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel stores only the position; a scope change made in the dialog is not saved.
                Settings.Default.StrRev_DialogX = Left;
                Settings.Default.StrRev_DialogY = Top;

                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            try
            {
                Hide();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            OnClosed();
        }
    } /* end-class */
} /* end-namespace */
