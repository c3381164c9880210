using Microsoft.VisualStudio.Shell;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Menu command that returns the active result list through the command's out value.
/// </summary>
internal sealed class CopyResultsCommand : ContextualCommandBase
{
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="host">Package.</param>
    public CopyResultsCommand(SuperFindPackage host) : base(host, 12811, true, false, false)
    { }

    /// <summary>
    /// Execute.
    /// </summary>
    /// <param name="e"></param>
    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            // No in value and an out value asks for the result list.
            var ob = e as OleMenuCmdEventArgs;
            if (ob != null)
            {
                object value = ob.InValue;
                IntPtr out3 = ob.OutValue;
                // Only a call with no input and a place for output returns the results, packed as
                // a native variant holding the array.
                if (value == null && out3 != IntPtr.Zero)
                {
                    // Return the result list of the active document.
                    Marshal.GetNativeVariantForObject(GetHost().ResultsModel().InclusionLists[GetHost().GetToolWindow().GetCurrentIndex()].ToArray(), out3);
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
