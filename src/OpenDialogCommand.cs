using System;
using App.CodeMap;
using StatsSettings = SyvoRix.CodeSMART.Features.Stats.Settings;

internal sealed class OpenDialogCommand : OleCommandBase
{
  public OpenDialogCommand() : base(16385)
  {
  }

  protected override void ExecuteCommand(EventArgs e)
  {
    var dialog = new FindScopeDialog();
    // Both confirming and closing end the modal dialog; confirming first saved the chosen scope
    // (Stats_LastScope), over which the statistics then run.
    dialog.AddConfirmedHandler(new EventHandler<EmptyEventArgs>((sender, args) =>
    {
      dialog.Close();
      new CodeStatisticsRunner((StatisticsScope)StatsSettings.Default.Stats_LastScope).Run();
    }));
    dialog.AddClosedHandler(new EventHandler((sender, args) => dialog.Close()));
    dialog.ShowDialog();
    base.ExecuteCommand(e);
  }
}
