#pragma warning disable 1591

/// <summary>
/// The Super Copy-Paste host: the options pages of the copy/paste history panel.
/// </summary>
internal sealed class SuperCopyPasteOptions : ToolMenuHost
{
    public SuperCopyPasteOptions()
        : base("Super Copy-Paste", SyvoRix.CodeSMART.Features.SuperCopyPaste.Settings.Default, null)
    {
    }

    protected override void Initialize()
    {
    }

    internal override void BuildFeatureGroups()
    {
        FeatureGroup main = new FeatureGroup("Main");
        GetGroups().Add(main);
        main.Pages().Add(new GeneralOptionsPage());
        main.Pages().Add(new SuperCopyPasteBehaviorPage());
    }
}
