/*
 * Builds an options page with three feature groups of settings pages, and defines a toggle command
 * that flips a preview flag on the tool window's current result slot, then either highlights the
 * active document or clears markers.
 */
using System;

sealed class EditorEnhancementsPage : ToolMenuHost
{

	public EditorEnhancementsPage()
		: base("Editor Enhancements", SyvoRix.CodeSMART.Features.EVE.Settings.Default, null)
	{
	}

	protected override void Initialize()
	{ }

	internal override void BuildFeatureGroups()
	{
		// Each group is added to the host's group list before its pages are attached to it.
		var flowlines = new FeatureGroup("Code Flow Lines");
		this.GetGroups().Add(flowlines);
		flowlines.Pages().Add(new CflBehaviorPage());
		flowlines.Pages().Add(new CflColorAndStyleControl());
		flowlines.Pages().Add(new DescriptiveLabelsOptionsPage());
		flowlines.Pages().Add(new LineOpacitiesPage());
		var wrapping = new FeatureGroup("Name Formatting");
		this.GetGroups().Add(wrapping);
		wrapping.Pages().Add(new ConstructorNamesOptions());
		wrapping.Pages().Add(new MethodPrivateNamesOptionsPage());
		wrapping.Pages().Add(new MethodPublicNamesOptionsPage());
		wrapping.Pages().Add(new PropertyNamesSettingsPage());
		wrapping.Pages().Add(new RegionNamesSettingsPage());
		wrapping.Pages().Add(new TypeNamesPage());
		var other = new FeatureGroup("Other");
		GetGroups().Add(other);
		other.Pages().Add(new CodeMapOverlay());
		other.Pages().Add(new DefinitionKindImagesPage());
		other.Pages().Add(new EobDetailsOptionsPage());
		other.Pages().Add(new TextSelectionOptionsPage());
	}

}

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
		base.ExecuteCommand(e);

		try
		{
			// Checked is flipped first, so the slot receives the new state; if a later step
			// throws, the exception is logged and Checked stays flipped.
			Checked = !Checked;
			GetHost().ResultSlots()[GetHost().GetToolWindow().GetCurrentIndex()].ShowPreview2(Checked);
			// Turning the preview on highlights through the primary data, and turning it off
			// clears markers through the secondary data.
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
			// When the host, its slots or its tool window is missing, the command shows as checked
			// rather than reading a slot.
			if (GetHost() == null || GetHost().ResultSlots() == null || GetHost().GetToolWindow() == null) { Checked = true; return; }
			Checked = GetHost().ResultSlots()[GetHost().GetToolWindow().GetCurrentIndex()].ShowPreview2();
		}
		catch (Exception ex) { DebugLog.LogException(ex); }
	}

}
