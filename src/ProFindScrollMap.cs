/// <summary>
/// Scroll map of ProFind kind, capped at LimitDefaults' maximum items.
/// </summary>
internal sealed class ProFindScrollMap : ScrollMapBase {
	public ProFindScrollMap(Microsoft.VisualStudio.Text.Editor.ITextView view) : base(view, LimitDefaults.GetMaxItems(), SyvoRix.CodeSMART.Features.ScrollMap.UI.ScrollMapKind.ProFind) { }
}
