/*
 * Runs a menu command that, after the base handling, empties the owner's item list and refreshes
 * command state; any exception is logged rather than allowed to escape the handler.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using System;

internal sealed class ClearResultsCommand : OwnedStateControl
{
	public ClearResultsCommand(CodeFlowExplorerMenu icodeSMARTPackage)
		: base(icodeSMARTPackage, 12545, true)
	{
	}

	protected override void ExecuteCommand(EventArgs eventArgs)
	{
		base.ExecuteCommand(eventArgs);
		try
		{
			if (Owner() != null && Owner().GetItems() != null)
			{
				Owner().GetItems().Clear();
				PackageServices.RefreshCommands();
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
}
