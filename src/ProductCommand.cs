/// <summary>
/// A highlight command bound to command id 8210 and the Product marker kind.
/// </summary>
internal sealed class ProductCommand : HighlightCommandBase
{
	public ProductCommand(CodeHighlightingSettingsPage settingsPage)
		: base(settingsPage, 8210, MarkerKind.Product)
	{
	}
}
