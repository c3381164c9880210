using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// The package's command filter in the command chain of the document views: while its marker is
/// on (the copy/paste history panel is shown), the digits 1 to 9 go to the history (through
/// NumberKeyProcessor), not into the document.
/// </summary>
internal sealed class PackageCommandFilter
{
    private bool _markerOn;

    internal void MarkerOn(bool value)
    {
        _markerOn = value;
    }

    /// <summary>
    /// Puts the filter in front of the view's command chain.
    /// </summary>
    internal void AddTo(IVsTextView view)
    {
        if (view == null)
        {
            return;
        }
        ViewFilter filter = new ViewFilter(this);
        IOleCommandTarget next;
        if (ErrorHandler.Succeeded(view.AddCommandFilter(filter, out next)))
        {
            filter.Next = next;
        }
    }

    /// <summary>
    /// Whether a command is a typed digit 1 to 9 that the filter keeps from the document.
    /// </summary>
    private bool IsHistoryDigit(Guid group, uint id, IntPtr pvaIn)
    {
        if (!_markerOn || group != VSConstants.VSStd2K || id != (uint)VSConstants.VSStd2KCmdID.TYPECHAR || pvaIn == IntPtr.Zero)
        {
            return false;
        }
        char typed = (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
        return typed >= '1' && typed <= '9';
    }

    private sealed class ViewFilter : IOleCommandTarget
    {
        private readonly PackageCommandFilter _owner;

        internal ViewFilter(PackageCommandFilter owner)
        {
            _owner = owner;
        }

        internal IOleCommandTarget Next { get; set; }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            try
            {
                if (_owner.IsHistoryDigit(pguidCmdGroup, nCmdID, pvaIn))
                {
                    return VSConstants.S_OK;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            return Next.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            return Next.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }
    }
}
