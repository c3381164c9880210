/// <summary>
/// Binds command id 8217 to the base highlight command in Full mode.
/// </summary>
internal sealed class FullHighlightCommand : HighlightCommandBase
{
    public FullHighlightCommand( CodeHighlightingSettingsPage page )
        : base(page, 8217, MarkerKind.Full)
    {
    }
}
