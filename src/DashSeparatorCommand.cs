using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;

internal sealed class DashSeparatorCommand : HighlightCommandBase
{
    /// <summary>
    /// Passes 8212 and the separator marker kind to the base.
    /// </summary>
    public DashSeparatorCommand(CodeHighlightingSettingsPage settingsPage)
        : base(settingsPage, 8212, MarkerKind.Separator)
    {
    }
}
