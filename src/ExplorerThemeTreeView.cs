/*
 * A WinForms tree view that applies the "explorer" window theme to its native window.
 */
#region Imports...

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

internal sealed class ExplorerThemeTreeView : TreeView
{
    #region Native Methods...

    [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", CharSet = CharSet.Unicode)]
    private static extern int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList);

    #endregion

    #region Overriden...

    protected override void CreateHandle()
    {
        base.CreateHandle();
        // Must follow base.CreateHandle, because the theme call needs the native handle that it
        // creates.
        SetWindowTheme(this.Handle, "explorer", null);
    }

    #endregion
}
