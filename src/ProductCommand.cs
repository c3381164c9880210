/// <summary>
/// Applies the cyan marker (command 8210, the selection popup's third colour).
/// </summary>
internal sealed class ProductCommand : HighlightCommandBase
{
	public ProductCommand(CodeHighlightingSettingsPage settingsPage)
		: base(settingsPage, 8210, MarkerKind.Cyan)
	{
	}
}
