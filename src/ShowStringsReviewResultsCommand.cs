/*
 * Command 13093, bound to the Strings Review pane. After the base handling runs, it shows the
 * pane's tool window frame if the context, pane and frame are all present.
 */
using System;
#pragma warning disable 1591

internal sealed class ShowStringsReviewResultsCommand : ContextCommand
{
    public ShowStringsReviewResultsCommand(StringsReviewPane pane)
        : base(pane, 13093, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            if (GetContext() != null && GetContext().GetToolWindowPane() != null)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame x = GetContext().GetToolWindowPane().Frame as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
                // Failures here are logged, not thrown.
                if (x != null) x.Show();
            }
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }
}
