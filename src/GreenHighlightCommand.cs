/// <summary>
/// Applies the green marker (command 8209, the selection popup's second colour).
/// </summary>
internal sealed class GreenHighlightCommand : HighlightCommandBase
{
	public GreenHighlightCommand(CodeHighlightingSettingsPage page)
		: base(page, 8209, MarkerKind.Green)
	{
	}
}
