using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// The package's command filter in the command chain of the document views: while a view's marker
/// is on (its copy/paste panel shows the expanded history list), the digits 1 to 9 typed in that
/// view go to the history (through NumberKeyProcessor), not into the document.
/// </summary>
internal sealed class PackageCommandFilter
{
    private readonly HashSet<IVsTextView> _markedViews = new HashSet<IVsTextView>();

    internal void MarkerOn(IVsTextView view, bool value)
    {
        if (value)
        {
            _markedViews.Add(view);
        }
        else
        {
            _markedViews.Remove(view);
        }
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
        ViewFilter filter = new ViewFilter(this, view);
        IOleCommandTarget next;
        if (ErrorHandler.Succeeded(view.AddCommandFilter(filter, out next)))
        {
            filter.Next = next;
        }
    }

    /// <summary>
    /// Whether a command is a digit 1 to 9 typed in the view that the filter keeps from the document.
    /// </summary>
    private bool IsHistoryDigit(IVsTextView view, Guid group, uint id, IntPtr pvaIn)
    {
        if (!_markedViews.Contains(view) || group != VSConstants.VSStd2K || id != (uint)VSConstants.VSStd2KCmdID.TYPECHAR || pvaIn == IntPtr.Zero)
        {
            return false;
        }
        char typed = (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
        return typed >= '1' && typed <= '9';
    }

    private sealed class ViewFilter : IOleCommandTarget
    {
        private readonly PackageCommandFilter _owner;
        private readonly IVsTextView _view;

        internal ViewFilter(PackageCommandFilter owner, IVsTextView view)
        {
            _owner = owner;
            _view = view;
        }

        internal IOleCommandTarget Next { get; set; }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            try
            {
                if (_owner.IsHistoryDigit(_view, pguidCmdGroup, nCmdID, pvaIn))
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
