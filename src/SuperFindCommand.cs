/*
 * Opens the search dialog from a command that is always enabled. On execution it builds a
 * DialogContext holding the results window frame, the new dialog and this command. It reads the
 * active document's selection as the initial search text and chooses which results tab the dialog
 * should start on. The dialog's find and closed events are wired to the context's handlers before
 * it is shown, and any failure is logged instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Media.Effects;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.ProFind;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text.Editor;

/// <summary>
/// Command that opens the SuperFind dialog.
/// </summary>
/// <threadsafety static="true" instance="false" />
internal sealed partial class SuperFindCommand : ContextualCommandBase
{
    /// <summary>
    /// Initializes a new instance of the
    /// SuperFindCommand class.
    /// </summary>
    public SuperFindCommand(SuperFindPackage package)
        : base(package, 8245, false, false, false)
    {
    }

    /// <summary>
    /// This event is called when the command initializes.
    /// </summary>
    protected override void UpdateEnabledState()
    {
        this.Enabled = true;
    }

    /// <summary>
    /// This event occurs when the command is executed.
    /// </summary>
    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);

        try
        {
            DialogContext context = new DialogContext();
            context.owner = this;

            // Setup SuperFind window
            context.resultsFrame = GetHost().GetToolWindowPane().Frame as IVsWindowFrame;

            // Without a results frame, no dialog is shown.
            if (context.resultsFrame == null)
            {
                DebugLog.LogException("SuperFind cannot continue, results window is null", null);
                return;
            }

            string selectedText = string.Empty;

            // A missing active document or selection just leaves the text empty.
            try
            {
                EnvDTE.TextDocument textDocument = CodeElementFinder.GetTextDocument(PackageServices.GetDte().ActiveDocument);

                if (textDocument != null)
                {
                    selectedText = textDocument.Selection.Text;
                }
            }
            catch
            {
                // Don't log
            }

            // Defaults to the current tab; the scan below may override it.
            int tabIndex = GetHost().GetToolWindow().GetCurrentIndex();

            if (Settings.Default.PF_OptAutoNextTab)
            {
                // Find next closed tab
                bool found = false;

                // Picks the first tab below the selected one whose status text is null. For
                // example, selected tab 3 with status texts [a, null, b] gives tab 1. If none is
                // null and 3 is under the maximum result-set count, tab 3 is used; otherwise the
                // current tab stays.
                for (int i = 0; i < GetHost().GetToolWindow().GetSelectedIndex(); i++)
                {
                    if (GetHost().StatusTexts()[i] != null)
                    {
                        continue;
                    }

                    tabIndex = i;
                    found = true;

                    break;
                }

                if (!found && GetHost().GetToolWindow().GetSelectedIndex() < GetHost().GetToolWindow().GetMaxResultSetCount())
                {
                    tabIndex = GetHost().GetToolWindow().GetSelectedIndex();
                }
            }

            context.searchDialog =
                new ProFindDialog(selectedText, tabIndex, GetHost().GetToolWindow().GetSelectedIndex());

            context.searchDialog.AddFindEventHandler(new EventHandler<FindDialogEventArgs>(context.OnSearchRequested));
            context.searchDialog.AddClosedHandler(new EventHandler(context.OnDialogClosed));

            context.searchDialog.ShowDialog();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private sealed partial class DialogContext
    {
        /// <summary>
        /// The handlers are methods of this context, so these fields give them the frame, the
        /// dialog and the command.
        /// </summary>
        public IVsWindowFrame resultsFrame;
        public ProFindDialog searchDialog;
        public SuperFindCommand owner;
    }
}
