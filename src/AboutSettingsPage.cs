using Microsoft.VisualStudio.Text.Operations;
using SyvoRix.CodeSMART.Features.CodeMarker;

/// <summary>
/// Options host of the About pages.
/// </summary>
internal sealed class AboutSettingsPage : ToolMenuHost
{
	public AboutSettingsPage()
		: base("About", null, null)
	{
	}

	protected override void BuildFeatures()
	{
	}

	/// <summary>
	/// Each call adds another About group, so repeated loading creates duplicates.
	/// </summary>
	internal override void LoadSettings()
	{
		var consoleWrite = new FeatureGroup("About");
		fdw().Add(consoleWrite);

		consoleWrite.fal().Add(new AboutOptionsPage());
		consoleWrite.fal().Add(new TroubleshootingOptionsControl());
	}
}
