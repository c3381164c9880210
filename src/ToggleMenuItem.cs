/*
 * A toggle command on the strings review pane that flips a filter on or off. Turning it on asks
 * the primary data to refresh the active document's markers; turning it off clears all markers of
 * the secondary data. The update step copies the filter's enabled state into the check mark.
 */
using System;

internal sealed class ToggleMenuItem : ContextCommand
{
    public ToggleMenuItem(StringsReviewPane pane)
        : base(pane, 13063, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            this.Checked = !this.Checked;
            this.GetContext().GetFilter().SetEnabled(this.Checked);

            if (this.Checked)
            {
                GetContext().GetPrimaryData().UpdateActiveDocumentMarkers(false);
            }
            else
            {
                GetContext().GetSecondaryData().ClearAllMarkers();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    protected override void UpdateEnabledState()
    {
        base.UpdateEnabledState();
        try
        {
            if (this.GetContext() == null ||
                this.GetContext().GetFilter() == null ||
                this.GetContext().GetToolWindow() == null)
            {
                // Without a context, filter or tool window, the item shows as checked.
                this.Checked = true;
            }
            else
            {
                this.Checked = this.GetContext().GetFilter().IsEnabled();
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
}
