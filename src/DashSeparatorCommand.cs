using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;

internal sealed class DashSeparatorCommand : HighlightCommandBase
{
    /// <summary>
    /// Applies the red marker (command 8212, the selection popup's fifth colour).
    /// </summary>
    public DashSeparatorCommand(CodeHighlightingSettingsPage settingsPage)
        : base(settingsPage, 8212, MarkerKind.Red)
    {
    }
}
