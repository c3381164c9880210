#pragma warning disable 1591

internal sealed class RichCommentsOptions : ToolMenuHost
{
    public RichCommentsOptions()
        : base("Rich Comments", SyvoRix.CodeSMART.Features.XComments.Settings.Default, null)
    {
    }

    protected override void AddPages()
    {
    }
   
    internal override void OnActivate()
    {
        FeatureGroup main = new FeatureGroup("Main");
        
        GetGroups().Add(main);
        main.GetItems().Add(new WordFormattingPanel());
        main.GetItems().Add(new LineFormattingForm());
        main.GetItems().Add(new SeparatorLinesPanel());
        main.GetItems().Add(new TaskCommentsPage());
        
        FeatureGroup vs = new FeatureGroup("Under The Hood");
        GetGroups().Add(vs);
        vs.GetItems().Add(new GeneralOptionsPage3());
    }
}
