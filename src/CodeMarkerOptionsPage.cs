/*
 * Options page for the code marker feature, with three checkboxes bound to CodeMarker settings.
 * LoadSettings copies the stored values into the boxes, and SaveSettings writes them back and
 * persists them. The hover-only box sits indented under the selection-popup box and is enabled
 * only while that box is checked.
 */
using SyvoRix.CodeSMART.Features.CodeMarker;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class CodeMarkerOptionsPage : OptionsPageBase
{
    private IContainer components;
    private CheckBox chkShowOnSelPopup;
    private CheckBox chkPersistence;
    private CheckBox chkShowOnlyOnHover;

    public CodeMarkerOptionsPage()
        : base("General")
    {
        this.InitializeComponent();
        // Registers the checkboxes so the options search lists them.
        this.GetSearchableControls().AddRange((IEnumerable<Control>)new List<Control>()
        {
            (Control) this.chkShowOnSelPopup,
            (Control) this.chkShowOnlyOnHover,
            (Control) this.chkPersistence
        });
    }

    private void General_Load(object sender, EventArgs e)
    {
    }

    public override void LoadSettings()
    {
        this.chkShowOnSelPopup.Checked = Settings.Default.CMRKR_ShowSelectionPopup;
        this.chkShowOnlyOnHover.Checked = Settings.Default.CMRKR_ShowOnlyOnHover;
        this.chkPersistence.Checked = Settings.Default.CMRKR_Persistence;
        // Setting Checked raises CheckedChanged only when the value actually changes, so the
        // handler is called directly to make the hover box's enabled state match the loaded value.
        this.chkShowOnSelPopup_CheckedChanged(null, null);
    }

    public override void SaveSettings()
    {
        Settings.Default.CMRKR_ShowSelectionPopup = this.chkShowOnSelPopup.Checked;
        Settings.Default.CMRKR_ShowOnlyOnHover = this.chkShowOnlyOnHover.Checked;
        Settings.Default.CMRKR_Persistence = this.chkPersistence.Checked;
        // Persists the values; without this call the new settings last only for the running
        // session.
        Settings.Default.Save();
    }

    private void chkShowOnSelPopup_CheckedChanged(object sender, EventArgs e)
    {
        this.chkShowOnlyOnHover.Enabled = this.chkShowOnSelPopup.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.chkShowOnSelPopup = new CheckBox();
        this.chkPersistence = new CheckBox();
        this.chkShowOnlyOnHover = new CheckBox();
        this.SuspendLayout();
        this.chkShowOnSelPopup.AutoSize = true;
        this.chkShowOnSelPopup.Location = new Point(11, 5);
        this.chkShowOnSelPopup.Margin = new Padding(5);
        this.chkShowOnSelPopup.Name = "chkShowOnSelPopup";
        this.chkShowOnSelPopup.Size = new Size(610, 29);
        this.chkShowOnSelPopup.TabIndex = 0;
        this.chkShowOnSelPopup.Text = "Show highlighters in a floating toolbar when text is selected";
        this.chkShowOnSelPopup.UseVisualStyleBackColor = true;
        this.chkShowOnSelPopup.CheckedChanged += new EventHandler(this.chkShowOnSelPopup_CheckedChanged);
        this.chkPersistence.AutoSize = true;
        this.chkPersistence.Location = new Point(11, 110);
        this.chkPersistence.Margin = new Padding(5);
        this.chkPersistence.Name = "chkPersistence";
        this.chkPersistence.Size = new Size(488, 29);
        this.chkPersistence.TabIndex = 2;
        this.chkPersistence.Text = "Save highlights when closing the code window";
        this.chkPersistence.UseVisualStyleBackColor = true;
        this.chkShowOnlyOnHover.AutoSize = true;
        this.chkShowOnlyOnHover.Location = new Point(44, 44);
        this.chkShowOnlyOnHover.Margin = new Padding(5);
        this.chkShowOnlyOnHover.Name = "chkShowOnlyOnHover";
        this.chkShowOnlyOnHover.Size = new Size(792, 29);
        this.chkShowOnlyOnHover.TabIndex = 1;
        this.chkShowOnlyOnHover.Text = "Show only on mouse hover (i.e. do not show on mouse release after selection)";
        this.chkShowOnlyOnHover.UseVisualStyleBackColor = true;
        this.AutoScaleDimensions = new SizeF(192f, 192f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add((Control)this.chkShowOnlyOnHover);
        this.Controls.Add((Control)this.chkPersistence);
        this.Controls.Add((Control)this.chkShowOnSelPopup);
        this.Margin = new Padding(4);
        this.MaximumSize = new Size(1000, 700);
        this.MinimumSize = new Size(1000, 700);
        this.Name = "General";
        this.Size = new Size(1000, 700);
        this.Load += new EventHandler(this.General_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
