using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI;

/// <summary>
/// Base of every options page: a titled Windows Forms control that loads its settings when the
/// options dialog shows it and saves them on OK or Apply.
/// </summary>
internal abstract class OptionsPageBase : UserControl {
    private readonly string title;
    private readonly List<Control> searchableControls = new List<Control>();
    private bool settingsChanged;
    private ToolTip trackBarToolTip;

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

    /// <summary>
    /// The controls whose text names a setting (check boxes and row labels). The options dialog
    /// lists their texts in its settings search and focuses the control when one is picked.
    /// </summary>
    public List<Control> GetSearchableControls() {
        return this.searchableControls;
    }

    /// <summary>
    /// True when SaveSettings stored a change that open editors and code maps only pick up when
    /// they reload; the options dialog reads and clears it after saving.
    /// </summary>
    public bool GetSettingsChanged() {
        return this.settingsChanged;
    }

    public void SetSettingsChanged(bool value) {
        this.settingsChanged = value;
    }

    /// <summary>
    /// Lays out one row of controls after scaling: each control after the first is moved to the
    /// right of the one before it, separated by their margins, so that longer texts at a larger
    /// zoom or font do not overlap. The controls keep their vertical positions.
    /// </summary>
    protected void AlignRow(Control first, Control second, Control third = null, Control fourth = null, Control fifth = null) {
        LayOutRow(null, first, second, third, fourth, fifth);
    }

    /// <summary>
    /// As AlignRow, with a fixed gap in pixels between the controls instead of their margins.
    /// </summary>
    protected void AlignRow(int gap, Control first, Control second, Control third = null, Control fourth = null, Control fifth = null) {
        LayOutRow(gap, first, second, third, fourth, fifth);
    }

    private static void LayOutRow(int? gap, params Control[] row) {
        Control previous = null;
        foreach (Control control in row) {
            if (control == null)
                continue;
            if (previous != null) {
                int space = gap ?? previous.Margin.Right + control.Margin.Left;
                control.Left = previous.Right + space;
            }
            previous = control;
        }
    }

    /// <summary>
    /// Shows a track bar's value as its tool tip while it is moved. A null track bar (a handler
    /// called directly to refresh its value label) is ignored.
    /// </summary>
    protected void UpdateTrackBarToolTip(TrackBar trackBar) {
        if (trackBar == null)
            return;
        if (this.trackBarToolTip == null)
            this.trackBarToolTip = new ToolTip();
        this.trackBarToolTip.SetToolTip(trackBar, trackBar.Value.ToString());
    }

    /// <summary>
    /// True when Visual Studio uses a dark colour theme (ThemeHelper's rule, as the editor features
    /// use it); pages keep a separate colour set for each.
    /// </summary>
    protected bool IsDarkTheme() {
        return ThemeHelper.IsDarkTheme();
    }

    /// <summary>
    /// Fills a combo box with the names of the installed font families, sorted by name.
    /// </summary>
    protected void FillFontFaces(ComboBox comboBox) {
        comboBox.BeginUpdate();
        try {
            comboBox.Items.Clear();
            using (InstalledFontCollection fonts = new InstalledFontCollection()) {
                foreach (FontFamily family in fonts.Families)
                    comboBox.Items.Add(family.Name);
            }
        }
        finally {
            comboBox.EndUpdate();
        }
    }

    /// <summary>
    /// Lets the user pick a colour, starting from the given one. On OK the channels are replaced
    /// and a control sender (the colour sample) is redrawn in the new colour; on Cancel nothing
    /// changes.
    /// </summary>
    protected void PickColor(ref byte red, ref byte green, ref byte blue, object sender) {
        using (ColorDialog dialog = new ColorDialog()) {
            dialog.FullOpen = true;
            dialog.Color = Color.FromArgb(red, green, blue);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            red = dialog.Color.R;
            green = dialog.Color.G;
            blue = dialog.Color.B;
        }

        Control sample = sender as Control;
        if (sample != null)
            sample.ForeColor = Color.FromArgb(red, green, blue);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.trackBarToolTip != null) {
            this.trackBarToolTip.Dispose();
            this.trackBarToolTip = null;
        }
        base.Dispose(disposing);
    }
}
