/*
 * Options host titled "Rich Comments" and backed by the XComments default settings. It holds a
 * "Main" group with four formatting and task pages and an "Under The Hood" group with one general
 * page.
 */
#pragma warning disable 1591

internal sealed class RichCommentsOptions : ToolMenuHost
{
    public RichCommentsOptions()
        : base("Rich Comments", SyvoRix.CodeSMART.Features.XComments.Settings.Default, null)
    {
    }

    protected override void Initialize()
    {
    }
   
    internal override void BuildFeatureGroups()
    {
        FeatureGroup main = new FeatureGroup("Main");
        
        GetGroups().Add(main);
        main.Pages().Add(new WordFormattingPanel());
        main.Pages().Add(new LineFormattingForm());
        main.Pages().Add(new SeparatorLinesPanel());
        main.Pages().Add(new TaskCommentsPage());
        
        FeatureGroup vs = new FeatureGroup("Under The Hood");
        GetGroups().Add(vs);
        vs.Pages().Add(new GeneralOptionsPage3());
    }
}
