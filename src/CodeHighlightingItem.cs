internal sealed class CodeHighlightingItem : HighlightCommandBase
{
	/// <summary>
	/// Applies the magenta marker (command 8211, the selection popup's fourth colour).
	/// </summary>
	public CodeHighlightingItem(CodeHighlightingSettingsPage page) : base(page, 8211, MarkerKind.Magenta) { }
}
