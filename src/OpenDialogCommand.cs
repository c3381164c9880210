using System;
using App.CodeMap;

internal sealed class OpenDialogCommand : OleCommandBase
{
  public OpenDialogCommand() : base(16385)
  {
  }

  protected override void ExecuteCommand(EventArgs e)
  {
    var dialog = new FindScopeDialog();
    // Both confirming and closing end the modal dialog.
    dialog.AddConfirmedHandler(new EventHandler<EmptyEventArgs>((sender, args) => dialog.Close()));
    dialog.AddClosedHandler(new EventHandler((sender, args) => dialog.Close()));
    dialog.ShowDialog();
    base.ExecuteCommand(e);
  }
}
