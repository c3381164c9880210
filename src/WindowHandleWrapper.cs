using System;
using System.Windows.Forms;

/// <summary>
/// Wraps a native window handle.
/// </summary>
/// <threadsafety static="true" instance="false" />
internal sealed class WindowHandleWrapper : IWin32Window
{
    /// <summary>
    /// This lets a raw window handle be used where Windows Forms expects an IWin32Window owner. The
    /// handle is not released here.
    /// </summary>
    private IntPtr handle;

    /// <summary>
    /// Initializes a new instance of the
    /// WindowHandleWrapper class.
    /// </summary>
    public WindowHandleWrapper(IntPtr handle)
    {
        // The handle is stored as given. A zero handle is not rejected.
        this.handle = handle;
    }

    /// <summary>
    /// Gets the win32 window that is associated with the parent window.
    /// </summary>
    /// <value>The win32 window that is associated with the parent window.</value>
    public IntPtr Handle
    {
        get
        {
            return handle;
        }
    }
}
