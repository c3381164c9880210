using System;

sealed class EditorEnhancementsPage : ToolMenuHost
{

	public EditorEnhancementsPage()
		: base("Editor Enhancements", SyvoRix.CodeSMART.Features.EVE.Settings.Default, null)
	{
	}

	protected override void Initialize()
	{ }

	/// <summary>
	/// Groups and pages appear in the order they are added here.
	/// </summary>
	internal override void BuildFeatureGroups()
	{
		// The options dialog builds the groups (with new pages) each time it opens.
		GetGroups().Clear();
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
