/*
 * A WinForms options page that edits four settings for top-of-view branch line labels: whether
 * they are shown, their font size, gray rendering and base opacity. LoadSettings copies values
 * from the shared EVE settings into the controls and then calls the two change handlers by hand,
 * so the dependent controls and the percentage label match the loaded values. SaveSettings copies
 * the values back and persists them. The main checkbox gates every other control, and the load
 * handler lines up each label with its input row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EveSettings = SyvoRix.CodeSMART.Features.EVE.Settings;

internal sealed class DescriptiveLabelsOptionsPage : OptionsPageBase
{
    private System.ComponentModel.IContainer components;
    private ColorDialog colorDialog;
    private CheckBox chkGrayLabels;
    private Label lblLabelsOpacity;
    private Label lblLabelsOpacityValue;
    private TrackBar trkLabelsOpacity;
    private ComboBox cmbFontSize;
    private Label lblFontSize;
    private CheckBox chkAddTopOfViewBranchLineLabels;

    public DescriptiveLabelsOptionsPage()
        : base("Descriptive Labels")
    {
        InitializeComponent();
        // These are the controls the options search lists.
        GetSearchableControls().AddRange(new List<Control>() { chkAddTopOfViewBranchLineLabels, lblFontSize, chkGrayLabels, lblLabelsOpacity });
    }

    private void DescriptiveLabelsOptionsPage_Load(object sender, EventArgs e)
    {
        AlignRow(lblFontSize, cmbFontSize, null, null, null);
        AlignRow(lblLabelsOpacity, trkLabelsOpacity, lblLabelsOpacityValue, null, null);
    }

    public override void LoadSettings()
    {
        try
        {
            cmbFontSize.Text = Convert.ToString(EveSettings.Default.EVE_BranchLinesTopOfViewLabelsFontSize);
            chkAddTopOfViewBranchLineLabels.Checked = EveSettings.Default.EVE_BranchLinesTopOfViewLabels;
            // Setting Checked to the value it already has raises no CheckedChanged event, so the
            // handler is called directly to sync the enabled state of the dependent controls.
            chkAddTopOfViewBranchLineLabels_CheckedChanged(null, null);
            chkGrayLabels.Checked = EveSettings.Default.EVE_BranchLineLabelsGray;
            trkLabelsOpacity.Value = EveSettings.Default.EVE_BranchLineLabelsOpacity;
            // Called directly for the same reason: the percentage label must be refreshed even
            // when the loaded value equals the current one and no ValueChanged fires.
            trkLabelsOpacity_ValueChanged(null, null);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    public override void SaveSettings()
    {
        try
        {
            EveSettings.Default.EVE_BranchLinesTopOfViewLabels = chkAddTopOfViewBranchLineLabels.Checked;
            EveSettings.Default.EVE_BranchLinesTopOfViewLabelsFontSize = Convert.ToDouble(cmbFontSize.Text);
            EveSettings.Default.EVE_BranchLineLabelsGray = chkGrayLabels.Checked;
            EveSettings.Default.EVE_BranchLineLabelsOpacity = trkLabelsOpacity.Value;
            EveSettings.Default.Save();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void chkAddTopOfViewBranchLineLabels_CheckedChanged(object sender, EventArgs e)
    {
        // Every control below depends on the top-of-view option, so each is enabled only while
        // that box is checked.
        bool enabled = chkAddTopOfViewBranchLineLabels.Checked;
        lblLabelsOpacityValue.Enabled = enabled;
        trkLabelsOpacity.Enabled = enabled;
        lblLabelsOpacity.Enabled = enabled;
        chkGrayLabels.Enabled = enabled;
        cmbFontSize.Enabled = enabled;
        lblFontSize.Enabled = enabled;
    }

    private void trkLabelsOpacity_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);
            // Example: a value of 40 shows "40%". The track bar runs from 10 to 100 in steps of
            // 10.
            lblLabelsOpacityValue.Text = trkLabelsOpacity.Value.ToString() + "%";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.colorDialog = new ColorDialog();
        this.chkGrayLabels = new CheckBox();
        this.lblLabelsOpacity = new Label();
        this.lblLabelsOpacityValue = new Label();
        this.trkLabelsOpacity = new TrackBar();
        this.cmbFontSize = new ComboBox();
        this.lblFontSize = new Label();
        this.chkAddTopOfViewBranchLineLabels = new CheckBox();
        ((System.ComponentModel.ISupportInitialize)this.trkLabelsOpacity).BeginInit();
        this.SuspendLayout();
        // 
        // chkGrayLabels
        // 
        this.chkGrayLabels.AutoSize = true;
        this.chkGrayLabels.Location = new System.Drawing.Point(44, 93);
        this.chkGrayLabels.Margin = new Padding(6);
        this.chkGrayLabels.Name = "chkGrayLabels";
        this.chkGrayLabels.Size = new System.Drawing.Size(694, 29);
        this.chkGrayLabels.TabIndex = 3;
        this.chkGrayLabels.Text = "Render line descriptive labels in gray instead of the parent line color";
        this.chkGrayLabels.UseVisualStyleBackColor = true;
        // 
        // lblLabelsOpacity
        // 
        this.lblLabelsOpacity.AutoSize = true;
        this.lblLabelsOpacity.Location = new System.Drawing.Point(41, 139);
        this.lblLabelsOpacity.Margin = new Padding(6, 0, 6, 0);
        this.lblLabelsOpacity.Name = "lblLabelsOpacity";
        this.lblLabelsOpacity.Size = new System.Drawing.Size(360, 25);
        this.lblLabelsOpacity.TabIndex = 4;
        this.lblLabelsOpacity.Text = "Line descriptive labels base opacity:";
        // 
        // lblLabelsOpacityValue
        // 
        this.lblLabelsOpacityValue.AutoSize = true;
        this.lblLabelsOpacityValue.Location = new System.Drawing.Point(716, 139);
        this.lblLabelsOpacityValue.Margin = new Padding(6, 0, 6, 0);
        this.lblLabelsOpacityValue.Name = "lblLabelsOpacityValue";
        this.lblLabelsOpacityValue.Size = new System.Drawing.Size(24, 25);
        this.lblLabelsOpacityValue.TabIndex = 6;
        this.lblLabelsOpacityValue.Text = "?";
        // 
        // trkLabelsOpacity
        // 
        this.trkLabelsOpacity.BackColor = System.Drawing.SystemColors.Control;
        this.trkLabelsOpacity.Location = new System.Drawing.Point(409, 135);
        this.trkLabelsOpacity.Margin = new Padding(2);
        this.trkLabelsOpacity.Maximum = 100;
        this.trkLabelsOpacity.Minimum = 10;
        this.trkLabelsOpacity.Name = "trkLabelsOpacity";
        this.trkLabelsOpacity.Size = new System.Drawing.Size(299, 90);
        this.trkLabelsOpacity.SmallChange = 10;
        this.trkLabelsOpacity.TabIndex = 5;
        this.trkLabelsOpacity.TickFrequency = 10;
        this.trkLabelsOpacity.TickStyle = TickStyle.None;
        this.trkLabelsOpacity.Value = 40;
        this.trkLabelsOpacity.ValueChanged += new EventHandler(this.trkLabelsOpacity_ValueChanged);
        // 
        // cmbFontSize
        // 
        this.cmbFontSize.AutoCompleteMode = AutoCompleteMode.Append;
        this.cmbFontSize.AutoCompleteSource = AutoCompleteSource.ListItems;
        this.cmbFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbFontSize.FlatStyle = FlatStyle.Flat;
        this.cmbFontSize.FormattingEnabled = true;
        this.cmbFontSize.Items.AddRange(new object[] { "6", "7", "8", "9", "10", "11", "12", "13", "14" });
        this.cmbFontSize.Location = new System.Drawing.Point(229, 46);
        this.cmbFontSize.Margin = new Padding(5, 7, 5, 7);
        this.cmbFontSize.Name = "cmbFontSize";
        this.cmbFontSize.Size = new System.Drawing.Size(112, 33);
        this.cmbFontSize.TabIndex = 2;
        // 
        // lblFontSize
        // 
        this.lblFontSize.AutoSize = true;
        this.lblFontSize.Location = new System.Drawing.Point(39, 49);
        this.lblFontSize.Margin = new Padding(5, 0, 5, 0);
        this.lblFontSize.Name = "lblFontSize";
        this.lblFontSize.Size = new System.Drawing.Size(158, 25);
        this.lblFontSize.TabIndex = 1;
        this.lblFontSize.Text = "Label font size:";
        // 
        // chkAddTopOfViewBranchLineLabels
        // 
        this.chkAddTopOfViewBranchLineLabels.AutoSize = true;
        this.chkAddTopOfViewBranchLineLabels.Location = new System.Drawing.Point(9, 7);
        this.chkAddTopOfViewBranchLineLabels.Margin = new Padding(6);
        this.chkAddTopOfViewBranchLineLabels.Name = "chkAddTopOfViewBranchLineLabels";
        this.chkAddTopOfViewBranchLineLabels.Size = new System.Drawing.Size(749, 29);
        this.chkAddTopOfViewBranchLineLabels.TabIndex = 0;
        this.chkAddTopOfViewBranchLineLabels.Text = "Add descriptive labels at top-of-view when the line start point is not visible";
        this.chkAddTopOfViewBranchLineLabels.UseVisualStyleBackColor = true;
        this.chkAddTopOfViewBranchLineLabels.CheckedChanged += new EventHandler(this.chkAddTopOfViewBranchLineLabels_CheckedChanged);
        // 
        // DescriptiveLabelsOptionsPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.cmbFontSize);
        this.Controls.Add(this.lblFontSize);
        this.Controls.Add(this.chkAddTopOfViewBranchLineLabels);
        this.Controls.Add(this.lblLabelsOpacityValue);
        this.Controls.Add(this.trkLabelsOpacity);
        this.Controls.Add(this.lblLabelsOpacity);
        this.Controls.Add(this.chkGrayLabels);
        this.Margin = new Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "CFLDescLabels";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new EventHandler(this.DescriptiveLabelsOptionsPage_Load);
        ((System.ComponentModel.ISupportInitialize)this.trkLabelsOpacity).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
