/*
 * A command that answers an IDE query by writing the current tab's exclusion list, as a native
 * variant array, into the caller's output buffer.
 */
using Microsoft.VisualStudio.Shell;
using System;
using System.Linq;

internal sealed class TabListMenuItem : ContextualCommandBase
{
    public TabListMenuItem(SuperFindPackage package)
        : base(package, 12801, true, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            OleMenuCmdEventArgs args = e as OleMenuCmdEventArgs;
            if (args != null)
            {
                object inValue = args.InValue;
                IntPtr outValue = args.OutValue;
                // Only a query with no input value and a non-null output pointer is answered. The
                // tool window's current index selects which exclusion list is written.
                if (inValue == null && outValue != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.GetNativeVariantForObject(GetHost().ResultsModel().ExclusionLists[GetHost().GetToolWindow().GetCurrentIndex()].ToArray(), outValue);
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
