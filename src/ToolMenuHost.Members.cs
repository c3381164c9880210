using System.Collections.Generic;
using System.Configuration;

/// <summary>
/// The rest of ToolMenuHost: a feature host's name, settings, icon, commands and option groups.
/// </summary>
internal partial class ToolMenuHost {
    protected List<OleCommandBase> menuCommands;
    protected List<FeatureGroup> entries;
    private string name;
    private ApplicationSettingsBase settings;
    private string icon;

    protected void Assign(string value) {
        this.name = value;
    }

    protected void Assign(ApplicationSettingsBase value) {
        this.settings = value;
    }

    protected void AssignIcon(string value) {
        this.icon = value;
    }

    public string GetName() {
        return this.name;
    }

    public ApplicationSettingsBase GetSettings() {
        return this.settings;
    }

    /// <summary>
    /// Creates the host's commands into menuCommands; the constructor registers them afterwards.
    /// </summary>
    protected virtual void Initialize() {
    }

    /// <summary>
    /// Fills the option groups and their pages; the options dialog calls it before it shows them.
    /// </summary>
    internal virtual void BuildFeatureGroups() {
    }

    public List<OleCommandBase> GetCommands() {
        return this.menuCommands;
    }

    public List<FeatureGroup> GetGroups() {
        return this.entries;
    }
}
