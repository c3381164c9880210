/*
 * Command 12805 collapses every item of the result collection currently shown in the host's tool
 * window. The collection is picked by the window's current index.
 */
using System;
using System.Windows;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using App.CodeMap;

internal sealed class TreeCollapseControl : ContextualCommandBase
{
    #region Constructors

    public TreeCollapseControl(SuperFindPackage package) : base(package, 12805, true, false, false)
    {
    }

    #endregion
    #region Methods

    // Event raised by subject
    protected override void ExecuteCommand(EventArgs e)
    {
        // The base handling runs before the collapse. Any failure while collapsing is only logged.
        base.ExecuteCommand(e);
        try
        {
            // Collapse all items of the active result collection
            foreach (ReplaceModeItem x in GetHost().ResultCollections()[GetHost().GetToolWindow().GetCurrentIndex()])
                x.IsExpanded = false;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion
}
