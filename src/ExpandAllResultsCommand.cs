using App.CodeMap;
using Microsoft.VisualStudio.Shell;
using System;

/// <summary>
/// Menu command that expands all result headers.
/// </summary>
internal sealed class ExpandAllResultsCommand : ContextCommand
{
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="pane">Review pane.</param>
    public ExpandAllResultsCommand(StringsReviewPane pane) : base(pane, 13060, true, false)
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
            // Only headers are expanded; an item in the results that is not a ResultHeader makes
            // the cast throw, which is caught and logged.
            foreach (ResultHeader header in GetContext().GetResults())
            {
                // Expand the header.
                header.IsExpanded = true;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
