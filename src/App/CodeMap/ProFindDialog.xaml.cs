/*
 * Shows a find-and-replace dialog. The constructor restores its options, scope, text history and
 * window position from the feature's settings, and a button press writes them back. The caller
 * chooses which result set is preselected and how many sets can be picked, and listens through
 * AddFindEventHandler and AddClosedHandler. Find and Replace save everything, hide the window,
 * then raise Find with the action and set number. Cancel saves only the position, hides the
 * window, then raises Cancel. Text-change and focus handlers keep the buttons' enabled state and
 * the Enter-default button in step with the two combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.VisualStudio.PlatformUI;
using Settings = SyvoRix.CodeSMART.Features.ProFind.Settings;

namespace App.CodeMap
{
    internal sealed partial class ProFindDialog : DialogWindow
    {
        /// <summary>
        /// Text put into the find box and selected once the window has rendered; the constructor
        /// takes it from the caller's text or from the restored history.
        /// </summary>
        private string initialFindText = string.Empty;
        /// <summary>
        /// Set number carried in the Find event and shown in the title; it comes from nextTabId and
        /// then from the set radio buttons, and is not limited to 0 to 9 when taken from nextTabId.
        /// </summary>
        private int selectedSet = 0;
        /// <summary>
        /// Subscribers for Find and Replace requests; changed only through the compare-exchange
        /// loops in the add and remove methods.
        /// </summary>
        private EventHandler<FindDialogEventArgs> Find;
        private EventHandler Cancel;

        public ProFindDialog(string findText, int nextTabId, int tabMaxCount)
        {
            InitializeComponent();

            int tmc = Settings.Default.PF_MaxTabCount;

            // Each step past five tabs shows one more set radio: a maximum tab count of 7 shows
            // setRadio5 and setRadio6, and setRadio9 appears only at exactly 10.
            if (tmc >= 6)
            {
                setRadio5.Visibility = Visibility.Visible;

                if (tmc >= 7)
                {
                    setRadio6.Visibility = Visibility.Visible;

                    if (tmc >= 8)
                    {
                        setRadio7.Visibility = Visibility.Visible;

                        if (tmc >= 9)
                        {
                            setRadio8.Visibility = Visibility.Visible;

                            if (tmc == 10)
                            {
                                setRadio9.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }

            // Any exception from here on is logged and the remaining steps are skipped, so later
            // controls keep the state InitializeComponent gave them.
            try
            {
                // Restore last settings

                string last_ft = Helper.RestoreComboBoxItems(findTextBox, Settings.Default.PF_FindTextHistory);

                // A non-empty caller text wins; null or an empty string falls back to the value
                // returned while restoring the find history.
                this.initialFindText = (findText != null && findText.Length > 0) ? findText : last_ft;

                Helper.RestoreComboBoxItems(replaceTextBox, Settings.Default.PF_ReplaceTextHistory);

                matchCaseCheck.IsChecked = Settings.Default.PF_OptMatchCase;
                wholeWordsCheck.IsChecked = Settings.Default.PF_OptWholeWords;
                regexCheck.IsChecked = Settings.Default.PF_OptUseRegex;
                skipCommentsCheck.IsChecked = Settings.Default.PF_OptSkipComments;
                skipStringsCheck.IsChecked = Settings.Default.PF_OptSkipStrings;

                // Only Strings is restored only while Skip Strings is off, matching StoreAndClose,
                // which saves Only Strings as false whenever Skip Strings is checked.
                if ((bool)!skipStringsCheck.IsChecked)
                {
                    onlyStringsCheck.IsChecked = Settings.Default.PF_OptOnlyStrings;
                }

                // Scopes are switched off one after another: no code element at the active point
                // removes the active-document scope, a missing active document also removes open
                // documents, and no projects also removes the solution scope; scopeAllFiles is
                // never disabled here.
                if (CodeElementFinder.FindElementAtActivePoint(PackageServices.GetDte().ActiveDocument) == null)
                {
                    scopeActiveDocument.IsEnabled = false;

                    EnvDTE.Document activeDocument = null;

                    // Reading ActiveDocument can throw; the empty catch treats that as no active
                    // document.
                    try
                    {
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
                            // If ActiveSolutionProjects is not an Array, the as cast yields null
                            // and the Length access throws, which the catch turns into no
                            // projects.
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

                // Codes 0 to 3 follow the same order as the value StoreAndClose writes; any other
                // value leaves every scope unchecked.
                switch (Settings.Default.PF_LastScope)
                {
                    case 0: scopeActiveDocument.IsChecked = true; break;
                    case 1: scopeOpenDocuments.IsChecked = true; break;
                    case 2: scopeSolution.IsChecked = true; break;
                    case 3: scopeAllFiles.IsChecked = true; break;
                }

                // The three checks must run in this order so that a disabled saved scope moves to
                // the next wider one, possibly over several steps: a saved 0 with only
                // scopeAllFiles enabled ends on scopeAllFiles.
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

                // A value of -1000 in either coordinate keeps the default startup location;
                // otherwise the last saved position is used.
                if (Settings.Default.PF_DialogX != -1000 && Settings.Default.PF_DialogY != -1000)
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    Left = Settings.Default.PF_DialogX;
                    Top = Settings.Default.PF_DialogY;
                }

                // Availability comes from tabMaxCount, while visibility came from the settings.
                // With tabMaxCount 4, setRadio2 to setRadio4 are enabled and setRadio5 to
                // setRadio9 are disabled; setRadio0 and setRadio1 are never disabled here.
                setRadio2.IsEnabled = tabMaxCount >= 2;
                setRadio3.IsEnabled = tabMaxCount >= 3;
                setRadio4.IsEnabled = tabMaxCount >= 4;
                setRadio5.IsEnabled = tabMaxCount >= 5;
                setRadio6.IsEnabled = tabMaxCount >= 6;
                setRadio7.IsEnabled = tabMaxCount >= 7;
                setRadio8.IsEnabled = tabMaxCount >= 8;
                setRadio9.IsEnabled = tabMaxCount >= 9;

                autoNextTabCheck.IsChecked = Settings.Default.PF_OptAutoNextTab;

                this.selectedSet = nextTabId;
                
                // A nextTabId outside 0 to 9 checks no radio, yet selectedSet keeps it for the
                // title and the Find event.
                if      (this.selectedSet == 0) { setRadio0.IsChecked = true; }
                else if (this.selectedSet == 1) { setRadio1.IsChecked = true; }
                else if (this.selectedSet == 2) { setRadio2.IsChecked = true; }
                else if (this.selectedSet == 3) { setRadio3.IsChecked = true; }
                else if (this.selectedSet == 4) { setRadio4.IsChecked = true; }
                else if (this.selectedSet == 5) { setRadio5.IsChecked = true; }
                else if (this.selectedSet == 6) { setRadio6.IsChecked = true; }
                else if (this.selectedSet == 7) { setRadio7.IsChecked = true; }
                else if (this.selectedSet == 8) { setRadio8.IsChecked = true; }
                else if (this.selectedSet == 9) { setRadio9.IsChecked = true; }

                Title_Display(this.selectedSet);

                findTextBox.Focus();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        } /* end-constructor */

        // ##
        // ## Events
        // ##

        public void AddFindEventHandler(EventHandler<FindDialogEventArgs> handler)
        {
            // Lock-free add: it combines the handler with a snapshot of Find and publishes the
            // result only if Find still holds that snapshot; if another thread changed Find in
            // between, CompareExchange returns the newer value and the loop retries.
            EventHandler<FindDialogEventArgs> comp;
            EventHandler<FindDialogEventArgs> EH_NEW;

            do
            {
                comp = Find;
                EH_NEW = (EventHandler<FindDialogEventArgs>)System.Delegate.Combine(comp, handler);
            }
            while (comp != System.Threading.Interlocked.CompareExchange(ref Find, EH_NEW, comp));
        }

        /// <summary>
        /// Same loop with Delegate.Remove; removing a handler that was never added leaves the list
        /// unchanged, and removing the last one leaves Find null.
        /// </summary>
        public void RemoveFindEventHandler(EventHandler<FindDialogEventArgs> handler)
        {
            EventHandler<FindDialogEventArgs> comp;
            EventHandler<FindDialogEventArgs> EH_NEW;

            do
            {
                comp = Find;
                EH_NEW = (EventHandler<FindDialogEventArgs>)System.Delegate.Remove(comp, handler);
            }
            while (comp != System.Threading.Interlocked.CompareExchange(ref Find, EH_NEW, comp));
        }

        /// <summary>
        /// Called after the dialog is hidden; it passes the action and whatever set number is
        /// current at that moment.
        /// </summary>
        protected void OnSearchRequested(FindAction action)
        {
            if (Find != null)
            {
                Find(this, new FindDialogEventArgs(action, this.selectedSet));
            }
        }

        /// <summary>
        /// Same lock-free pattern as AddFindEventHandler, for the Cancel subscribers that OnClosed
        /// raises.
        /// </summary>
        public void AddClosedHandler(EventHandler handler)
        {
            EventHandler comp;
            EventHandler EH_NEW;

            do
            {
                comp = Cancel;
                EH_NEW = (EventHandler)System.Delegate.Combine(comp, handler);
            }
            while (comp != System.Threading.Interlocked.CompareExchange(ref Cancel, EH_NEW, comp));
        }

        public void RemoveClosedHandler(EventHandler handler)
        {
            EventHandler comp;
            EventHandler EH_NEW;

            do
            {
                comp = Cancel;
                EH_NEW = (EventHandler)System.Delegate.Remove(comp, handler);
            }
            while (comp != System.Threading.Interlocked.CompareExchange(ref Cancel, EH_NEW, comp));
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

        private void Title_Display(int setLetterID)
        {
            // Shows the set one-based: selectedSet 0 gives Set 1, and 9 gives Set 10.
            this.Title = string.Format("SuperFind [Set {0}]", setLetterID + 1);
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            StoreAndClose(FindAction.FIND);
        }

        private void btnReplace_Click(object sender, RoutedEventArgs e)
        {
            StoreAndClose(FindAction.REPLACE);
        }

        /// <summary>
        /// The order is save, hide, then raise Find, so subscribers run with the window already
        /// hidden; a settings failure is logged and does not stop the search.
        /// </summary>
        private void StoreAndClose(FindAction action)
        {
            try
            {
                // Save current settings

                if (action == FindAction.REPLACE && replaceTextBox.Text.Length == 0) 
                {
                    // Answering No returns before anything is saved or hidden, so the dialog stays
                    // open and no event is raised.
                    if (MessageBox.Show("Are you sure you want to replace with the empty string?", "SuperFind", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                // The history is the box's current text followed by the earlier entries without it,
                // joined with the TextHistory.Separator separator and kept to the newest TextHistory.HistoryLength entries.
                Func<ComboBox, string> query = x => string.Join(TextHistory.Separator, new[] { x.Text }.Concat(x.Items.Cast<string>().Where(i => i != x.Text)).Take(TextHistory.HistoryLength));

                // Empty find text leaves the stored find history as it was; the replace history
                // changes only on Replace with non-empty text.
                if (findTextBox.Text.Length > 0)
                {
                    // For example, text a with items b, c, a gives a, b, c before Take trims the
                    // list to the history length.
                    Settings.Default.PF_FindTextHistory = query(findTextBox);
                }

                if (action == FindAction.REPLACE && replaceTextBox.Text.Length > 0)
                {
                    Settings.Default.PF_ReplaceTextHistory = query(replaceTextBox);
                }

                Settings.Default.PF_OptMatchCase = (bool)matchCaseCheck.IsChecked;
                Settings.Default.PF_OptWholeWords = (bool)wholeWordsCheck.IsChecked;
                Settings.Default.PF_OptUseRegex = (bool)regexCheck.IsChecked;
                // Encoded in the constructor's switch order; with no scope checked it saves 3.
                Settings.Default.PF_LastScope = (bool)scopeActiveDocument.IsChecked ? 0 : (bool)scopeOpenDocuments.IsChecked ? 1 : (bool)scopeSolution.IsChecked ? 2 : 3;
                Settings.Default.PF_OptSkipComments = (bool)skipCommentsCheck.IsChecked;
                Settings.Default.PF_OptSkipStrings = (bool)skipStringsCheck.IsChecked;
                // Only Strings is forced to false while Skip Strings is checked, so the values
                // saved here never restore both options as checked.
                Settings.Default.PF_OptOnlyStrings = ((bool)skipStringsCheck.IsChecked) ? false : (bool)onlyStringsCheck.IsChecked;
                Settings.Default.PF_OptAutoNextTab = (bool)autoNextTabCheck.IsChecked;

                Settings.Default.PF_DialogX = Left;
                Settings.Default.PF_DialogY = Top;

                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            // Close
            
            try
            {
                // Hide leaves the window open but invisible, unlike Close, so it can still be
                // shown again.
                Hide();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }

            OnSearchRequested(action);
        } /* end-StoreAndClose */

        /// <summary>
        /// Cancel leaves option changes unsaved and stores only the window position before hiding
        /// and raising Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Settings.Default.PF_DialogX = Left;
                Settings.Default.PF_DialogY = Top;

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

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Runs after the first render, when the combo box template has been applied and its
            // editable text box part can be found by name.
            TextBox textBox = (TextBox)findTextBox.Template.FindName("PART_EditableTextBox", findTextBox);

            if (this.initialFindText.Length > 0)
            {
                findTextBox.Text = this.initialFindText;
                // Selecting the whole text lets typing replace it at once.
                textBox.Select(0, this.initialFindText.Length);
            }

            textBox.Focus();
        }

        private void comboBoxFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            Query();
        }

        private void comboBoxReplace_TextChanged(object sender, TextChangedEventArgs e)
        {
            Query();

            bool isReplaceN = replaceTextBox.Text.Length > 0;

            // Enter triggers Replace while replace text is present, and Find otherwise.
            findButton.IsDefault = !isReplaceN;
            replaceButton.IsDefault = isReplaceN;
        }

        private void Query()
        {
            try
            {
                // Both buttons depend only on the find text, so empty find text disables Replace
                // even when replace text has been typed.
                findButton.IsEnabled = replaceButton.IsEnabled = findTextBox.Text.Length > 0;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void comboBoxReplace_GotFocus(object sender, RoutedEventArgs e)
        {
            bool isReplaceN = replaceTextBox.Text.Length > 0;

            findButton.IsDefault = !isReplaceN;
            replaceButton.IsDefault = isReplaceN;
        }

        private void comboBoxReplace_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the replace box makes Find the Enter default again, whatever the replace
            // text.
            findButton.IsDefault = true;
            replaceButton.IsDefault = false;
        }

        private void rbtnSet_Click(object sender, RoutedEventArgs e)
        {
            // Any sender other than setRadio0 to setRadio8 falls through to set 9.
            this.selectedSet = (sender == setRadio0) ? 0 : 
                   (sender == setRadio1) ? 1 : 
                   (sender == setRadio2) ? 2 : 
                   (sender == setRadio3) ? 3 : 
                   (sender == setRadio4) ? 4 : 
                   (sender == setRadio5) ? 5 : 
                   (sender == setRadio6) ? 6 : 
                   (sender == setRadio7) ? 7 :
                   (sender == setRadio8) ? 8 : 9;

            Title_Display(this.selectedSet);
        }

        private void chkBoxSkipStrings_Checked(object sender, RoutedEventArgs e)
        {
            ExtendedEncasing(skipStringsCheck, onlyStringsCheck);
        }

        private void chkBoxSkipStringsOnly_Checked(object sender, RoutedEventArgs e)
        {
            ExtendedEncasing(onlyStringsCheck, skipStringsCheck);
        }

        private void ExtendedEncasing(System.Windows.Controls.CheckBox source, System.Windows.Controls.CheckBox target)
        {
            // The target is disabled while the source is checked, and enabled when the source is
            // unchecked or indeterminate (null).
            target.IsEnabled = !(source.IsChecked.HasValue && source.IsChecked.Value);
        }
    } /* end-class */
} /* end-namespace */
