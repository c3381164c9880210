/*
 * Handles command 8194 of the owning menu: after the base handling, it shows the owner's tool
 * window frame when the owner and its pane exist, logging any failure.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

internal sealed class ToolWindowActivator : OwnedStateControl
{
	public ToolWindowActivator(CodeFlowExplorerMenu menu) : base(menu, 8194, false) { }

	protected override void ExecuteCommand(System.EventArgs e)
	{
		base.ExecuteCommand(e);
		try {
			if (Owner() != null && Owner().GetPane() != null) {

				// The as cast gives null when the frame isn't an IVsWindowFrame, and Show is then
				// skipped.
				var window = (Owner().GetPane().Frame as IVsWindowFrame);
				if (window != null) window.Show();

			}
		}
		catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}
}
