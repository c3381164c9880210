/*
 * Options page for Settings.Default.PF_MaxTabCount, shown in a spinner limited to 5–10.
 * LoadSettings copies the setting into the spinner, and SaveSettings writes it back, flags the
 * change and persists the settings only when the value differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.ProFind;

[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
internal sealed class GeneralOptionsPage2 : OptionsPageBase
{
    private IContainer components;
    private NumericUpDown upDownMaxResultSetCount;
    private Label lblMaxResultSetCount;
    private CheckBox chkBoldRegions;

    public GeneralOptionsPage2()
        : base("General")
    {
        InitializeComponent();

        GetSearchableControls().AddRange(new List<Control> { lblMaxResultSetCount });
    }

    private void OnLoad(object sender, EventArgs e)
    {
        AlignRow(lblMaxResultSetCount, upDownMaxResultSetCount, null, null, null);
    }

    public override void LoadSettings()
    {
        // The stored count must lie within the spinner's 5–10 range, because NumericUpDown.Value
        // throws for values outside Minimum..Maximum.
        upDownMaxResultSetCount.Value = Settings.Default.PF_MaxTabCount;
    }

    public override void SaveSettings()
    {
        // Comparing first means an unchanged value neither flags the settings as changed nor saves
        // them.
        if (Settings.Default.PF_MaxTabCount != (int)upDownMaxResultSetCount.Value)
        {
            Settings.Default.PF_MaxTabCount = (int)upDownMaxResultSetCount.Value;

            SetSettingsChanged(true);

            Settings.Default.Save();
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
        this.upDownMaxResultSetCount = new System.Windows.Forms.NumericUpDown();
        this.lblMaxResultSetCount = new System.Windows.Forms.Label();
        this.chkBoldRegions = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.upDownMaxResultSetCount)).BeginInit();
        this.SuspendLayout();
        // 
        // upDownMaxResultSetCount
        // 
        this.upDownMaxResultSetCount.Location = new System.Drawing.Point(288, 2);
        this.upDownMaxResultSetCount.Margin = new System.Windows.Forms.Padding(6);
        this.upDownMaxResultSetCount.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.upDownMaxResultSetCount.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
        this.upDownMaxResultSetCount.Name = "upDownMaxResultSetCount";
        this.upDownMaxResultSetCount.Size = new System.Drawing.Size(72, 31);
        this.upDownMaxResultSetCount.TabIndex = 1;
        this.upDownMaxResultSetCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.upDownMaxResultSetCount.Value = new decimal(new int[] { 5, 0, 0, 0 });
        // 
        // lblMaxResultSetCount
        // 
        this.lblMaxResultSetCount.AutoSize = true;
        this.lblMaxResultSetCount.Location = new System.Drawing.Point(6, 6);
        this.lblMaxResultSetCount.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblMaxResultSetCount.Name = "lblMaxResultSetCount";
        this.lblMaxResultSetCount.Size = new System.Drawing.Size(275, 25);
        this.lblMaxResultSetCount.TabIndex = 0;
        this.lblMaxResultSetCount.Text = "Max result set count (5-10):";
        // 
        // chkBoldRegions
        // 
        this.chkBoldRegions.AutoSize = true;
        this.chkBoldRegions.Checked = true;
        this.chkBoldRegions.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkBoldRegions.Enabled = false;
        this.chkBoldRegions.Location = new System.Drawing.Point(12, 52);
        this.chkBoldRegions.Margin = new System.Windows.Forms.Padding(6);
        this.chkBoldRegions.Name = "chkBoldRegions";
        this.chkBoldRegions.Size = new System.Drawing.Size(782, 29);
        this.chkBoldRegions.TabIndex = 2;
        this.chkBoldRegions.Text = "Match highlighting is dependent upon the whole word that contains the match";
        this.chkBoldRegions.UseVisualStyleBackColor = true;
        // 
        // GeneralOptionsPage2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkBoldRegions);
        this.Controls.Add(this.upDownMaxResultSetCount);
        this.Controls.Add(this.lblMaxResultSetCount);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "General";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OnLoad);
        ((System.ComponentModel.ISupportInitialize)(this.upDownMaxResultSetCount)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
