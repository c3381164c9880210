/*
 * Defines the About options host, which has no settings object and no commands; BuildFeatureGroups
 * fills it with one About group holding the about page and then the troubleshooting page.
 */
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

	protected override void Initialize()
	{
	}

	internal override void BuildFeatureGroups()
	{
		var consoleWrite = new FeatureGroup("About");
		GetGroups().Add(consoleWrite);

		consoleWrite.Pages().Add(new AboutOptionsPage());
		consoleWrite.Pages().Add(new TroubleshootingOptionsControl());
	}
}
