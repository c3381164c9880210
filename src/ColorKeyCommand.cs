/// <summary>
/// Hands the settings page, command id 8208 and MarkerKind.Yellow to HighlightCommandBase.
/// </summary>
internal sealed class ColorKeyCommand : HighlightCommandBase
{
  public ColorKeyCommand(CodeHighlightingSettingsPage page) : base(page, 8208, MarkerKind.Yellow)
  {
  }
}
