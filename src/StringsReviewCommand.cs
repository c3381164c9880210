/*
 * Always-enabled command (id 8339) that opens a strings review dialog, prefilled with the active
 * document's selected text and with the results window's current index and result count limit. The
 * results window frame must exist before the dialog opens.
 */
using System;
using App.CodeMap;
using Microsoft.VisualStudio.Shell.Interop;

internal sealed class StringsReviewCommand : ContextCommand
{
  public StringsReviewCommand(StringsReviewPane pane) : base(pane, 8339, false, false)
  {
  }

  protected override void UpdateEnabledState()
  {
    this.Enabled = true;
  }

  protected override void ExecuteCommand(EventArgs e)
  {
    base.ExecuteCommand(e);
    try
    {
      var frame = GetContext().GetToolWindowPane().Frame as IVsWindowFrame;
      // Without a window frame the results could not be shown, so the error is logged and nothing
      // opens.
      if (frame == null)
      {
        DebugLog.LogException("Strings review cannot continue, results window is null", null);
        return;
      }

      string selectedText = string.Empty;
      // Any failure reading the selection leaves the text empty.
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
      }

      var dialog = new StringsReviewDialog(selectedText, GetContext().GetToolWindow().GetCurrentIndex(), GetContext().GetToolWindow().GetMaxResultSetCount());
      // Requesting a review closes the dialog, brings up the results window and reviews the scope
      // the dialog saved.
      dialog.AddFindEventHandler(new EventHandler<StringsReviewEventArgs>((sender, args) =>
      {
        dialog.Close();
        frame.Show();
        new StringSearch(GetContext()).RefreshListOfStrings(false);
      }));
      // Closing without a review just closes the dialog.
      dialog.AddClosedHandler(new EventHandler((sender, args) => dialog.Close()));
      dialog.ShowDialog();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
