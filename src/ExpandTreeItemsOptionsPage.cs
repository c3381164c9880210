/*
 * A context command that sets IsExpanded on every item of the result collection shown at the tool
 * window's current index.
 */
#region Imports...

using System;
using App.CodeMap;

#endregion

internal sealed class ExpandTreeItemsOptionsPage : ContextualCommandBase
{
    #region Constructors/Destructors...

    public ExpandTreeItemsOptionsPage(SuperFindPackage package)
      : base(package, 12804, true, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);

        try
        {
            // The current index selects which collection is expanded; a lookup or cast failure is
            // logged below.
            foreach (ReplaceModeItem item in this.GetHost().ResultCollections()[this.GetHost().GetToolWindow().GetCurrentIndex()])
            {
                item.IsExpanded = true;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion
}
