using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.ProFind.UI.Results;

internal sealed class ResetToolWindow : ContextualCommandBase
{
	/// <summary>
	/// Command ID 12803; the meaning of the boolean arguments is defined by the base class.
	/// </summary>
	public ResetToolWindow(SuperFindPackage package) : base(package, 12803, true, false, true)
	{
	}

	protected override void ExecuteCommand(EventArgs e)
	{
		base.ExecuteCommand(e);
		try
		{
			// Window events are disconnected before the results are cleared, and only the
			// collection at the current index is cleared.
			GetHost().GetToolWindow().DisconnectWindowEvents();
			GetHost().ResultCollections()[GetHost().GetToolWindow().GetCurrentIndex()].Clear();
			GetHost().GetSecondaryData().ClearMarkers();
			GetHost().SetStatusText(null, 0);
			GetHost().SelectItem(null);
			PackageServices.RefreshCommands();
		}
		catch (Exception exception)
		{
			DebugLog.LogException(exception);
		}
	}
}

internal sealed class EmptyEventArgs2 : EventArgs
{
	public EmptyEventArgs2()
	{
	}
}

internal sealed class ResultsNextTabCommand : ContextualCommandBase
{
	public ResultsNextTabCommand(SuperFindPackage package) : base(package, 12826, false, false, false)
	{
	}

	/// <summary>
	/// With no host or tool window the command stays visible; otherwise it shows only while the
	/// selected index is below the maximum result set count.
	/// </summary>
	protected override void UpdateEnabledState()
	{
		base.UpdateEnabledState();
		try
		{
			if (GetHost() == null || GetHost().GetToolWindow() == null)
			{
				Visible = true;
			}
			else
			{
				Visible = GetHost().GetToolWindow().GetSelectedIndex() < GetHost().GetToolWindow().GetMaxResultSetCount();
			}
		}
		catch (Exception e)
		{
			DebugLog.LogException(e);
		}
	}

	protected override void ExecuteCommand(EventArgs e)
	{
		base.ExecuteCommand(e);
		try
		{
			ToolWindow toolWindow = GetHost().GetToolWindow();
			int index = toolWindow.GetSelectedIndex();
			// SetActiveTab receives the selected index minus one, so with selected index 2 it
			// becomes 3 and tab 2 is activated.
			toolWindow.SetSelectedIndex(index + 1);
			GetHost().GetToolWindow().SetActiveTab(GetHost().GetToolWindow().GetSelectedIndex() - 1);
			PackageServices.RefreshCommands();
		}
		catch (Exception exception)
		{
			DebugLog.LogException(exception);
		}
	}
}

internal sealed class DefaultOptionsPage : ValueHolder<ResultTreeItem, App.CodeMap.SearchResultItem>
{
	public DefaultOptionsPage()
	{
	}
}

