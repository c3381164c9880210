using System;

sealed class FeatureToggleItem : ContextualCommandBase
{

	public FeatureToggleItem(SuperFindPackage package) :
		base(package,
		12807,
		false,
		false,
		false)
	{

	}


	protected override void ExecuteCommand(EventArgs e)
	{
		// Any exception from the steps below is logged and swallowed, so a missing slot key leaves
		// Checked already flipped.
		base.ExecuteCommand(e);

		try
		{
			// The check state flips first, so the slot and the data calls below all see the new
			// value.
			Checked = !Checked;
			GetHost().ResultSlots()[GetHost().GetToolWindow().GetCurrentIndex()].ShowPreview2(Checked);
			// Turning the feature on rebuilds the primary data; turning it off only resets the
			// secondary data.
			if (Checked)
				GetHost().GetPrimaryData().HighlightActiveDocument(false);
			else
				GetHost().GetSecondaryData().ClearMarkers();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}

	}

	protected override void UpdateEnabledState()
	{
		base.UpdateEnabledState();

		try
		{
			// With no host, slot list or tool window to ask, the toggle shows as checked rather
			// than leaving its previous state.
			if (GetHost() == null || GetHost().ResultSlots() == null || GetHost().GetToolWindow() == null) { Checked = true; return; }
			Checked = GetHost().ResultSlots()[GetHost().GetToolWindow().GetCurrentIndex()].ShowPreview2();
		}
		catch (Exception ex) { DebugLog.LogException(ex); }
	}

}
