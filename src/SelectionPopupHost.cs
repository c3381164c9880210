/// <summary>
/// The selection popup's menu host. Named apart from App.CodeMap.SelectionPopup, the popup control
/// itself, which a global SelectionPopup would hide from SelectionPopupController.
/// </summary>
internal sealed class SelectionPopupHost : ToolMenuHost
{
    /// <summary>
    /// Has no action and no setup; it only names the menu host.
    /// </summary>
    public SelectionPopupHost() : base("Selection Popup", null, null) { }

    protected override void Initialize() { }
    internal override void BuildFeatureGroups() { }
}
