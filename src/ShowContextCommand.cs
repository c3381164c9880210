using System;
using App.CodeMap;

/// <summary>
/// Command 13064 toggles whether the Strings Review results show context lines. The choice is saved
/// as StrRev_ShowContext, which new results take up.
/// </summary>
internal sealed class ShowContextCommand : ContextCommand
{
    public ShowContextCommand(StringsReviewPane pane)
        : base(pane, 13064, false, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);
        try
        {
            // The setting is flipped and saved first, then applied to every result already shown.
            this.Checked = !this.Checked;
            SyvoRix.CodeSMART.Features.StringsReview.Settings.Default.StrRev_ShowContext = this.Checked;
            SyvoRix.CodeSMART.Features.StringsReview.Settings.Default.Save();

            if (this.GetContext().GetResults() == null)
            {
                return;
            }

            foreach (ResultHeader header in this.GetContext().GetResults())
            {
                foreach (SearchResultItem item in header.Items)
                {
                    item.ShowContext = this.Checked;
                    item.UpdateContextFlags();
                }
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
        this.Checked = SyvoRix.CodeSMART.Features.StringsReview.Settings.Default.StrRev_ShowContext;
    }
}
