/*
 * Command on the strings review pane that, after the base handling runs, builds a StringSearch
 * over the command's context and refreshes its list of strings, logging any failure.
 */
using System;

internal sealed class ShowDialogCommand : ContextCommand
{
    public ShowDialogCommand(StringsReviewPane pane)
        : base(pane, 13058, true, true)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            StringSearch search = new StringSearch(GetContext());
            search.RefreshListOfStrings(true);
        }
        catch (Exception excCmn)
        {
            DebugLog.LogException(excCmn);
        }
    }
}
