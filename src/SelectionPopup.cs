internal sealed class SelectionPopup : ToolMenuHost
{
    /// <summary>
    /// Has no action and no setup; it only names the menu host.
    /// </summary>
    public SelectionPopup() : base("Selection Popup", null, null) { }

    protected override void OnExecute() { }
    internal override void OnInitialize() { }
}
