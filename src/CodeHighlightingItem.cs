internal sealed class CodeHighlightingItem : HighlightCommandBase
{
	/// <summary>
	/// Binds command id 8211 to the code highlight marker kind.
	/// </summary>
	public CodeHighlightingItem(CodeHighlightingSettingsPage page) : base(page, 8211, MarkerKind.CodeHighlight) { }
}
