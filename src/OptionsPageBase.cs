using System.Windows.Forms;

/// <summary>
/// Base of every options page: a titled Windows Forms control that loads its settings when the
/// options dialog shows it and saves them on OK or Apply.
/// </summary>
internal abstract class OptionsPageBase : UserControl {
    private readonly string title;

    protected OptionsPageBase(string title) {
        this.title = title;
    }

    public string GetTitle() {
        return this.title;
    }

    public virtual void LoadSettings() {
    }

    public virtual void SaveSettings() {
    }
}
