/*
 * Command 12880 opens the SuperFind settings dialog modally on its General page, then runs the
 * base execution once the dialog closes.
 */
using System;

internal sealed class FindOptionsCommand : OleCommandBase
{
   public FindOptionsCommand() : base(12880)
   {
   }
   protected override void ExecuteCommand(EventArgs e)
   {
      SettingsForm f = new SettingsForm((ToolMenuHost)PackageServices.GetPackage().GetSuperFind(), "SuperFind", "General");
      f.ShowDialog();
      base.ExecuteCommand(e);
   }
}
