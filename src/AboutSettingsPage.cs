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

	/// <summary>
	/// Each call adds another About group, so repeated loading creates duplicates.
	/// </summary>
	internal override void BuildFeatureGroups()
	{
		var consoleWrite = new FeatureGroup("About");
		GetGroups().Add(consoleWrite);

		consoleWrite.Pages().Add(new AboutOptionsPage());
		consoleWrite.Pages().Add(new TroubleshootingOptionsControl());
	}
}
