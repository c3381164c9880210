using System.Collections.Generic;

/// <summary>
/// A named group of options pages under a feature host in the options dialog.
/// </summary>
internal sealed class FeatureGroup {
    private readonly string name;
    private readonly List<OptionsPageBase> pages = new List<OptionsPageBase>();

    public FeatureGroup(string name) {
        this.name = name;
    }

    public string GetName() {
        return this.name;
    }

    public List<OptionsPageBase> Pages() {
        return this.pages;
    }
}
