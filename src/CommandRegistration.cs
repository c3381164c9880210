/// <summary>
/// Applies the gray marker (command 8213, the selection popup's sixth colour).
/// </summary>
internal sealed class CommandRegistration : HighlightCommandBase
{
	public CommandRegistration(CodeHighlightingSettingsPage page)
		: base(page, 8213, MarkerKind.Gray)
	{
	}
}
