using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMap;

sealed class ExclusionsPage : OptionsPageBase
{
    NumericUpDown updownMaxLineCount;
    Label lblMaxLineCount;
    Label lblSkipTheseDocuments;
    TextBox txtExclusions;
    Label lblCodeMap;
	
	//Required designer variable.
	private IContainer components;
    #region Designer(Partial) Methods
    public ExclusionsPage() : base("Exclusions")
	{
		InitializeComponent();
        GetSearchableControls().AddRange(new List<Control>{lblMaxLineCount, lblSkipTheseDocuments});
    }

	void Exclusions_Load(object sender, EventArgs e)
    {
        AlignRow(lblMaxLineCount, updownMaxLineCount, null, null, null);
    }
	public override void LoadSettings()
	{
		try
		{
		    updownMaxLineCount.Value = Settings.Default.CM_MaxLineCountForLoading;
            txtExclusions.Text = Settings.Default.CM_Exclusions;
		}
		catch(Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}
	public override void SaveSettings()
	{
		try
		{
		    if (Settings.Default.CM_MaxLineCountForLoading != (int)updownMaxLineCount.Value)
		    {
		        Settings.Default.CM_MaxLineCountForLoading = (int)updownMaxLineCount.Value;
		        SetSettingsChanged(true);
		    }
            Settings.Default.CM_Exclusions = txtExclusions.Text.Trim();
		    Settings.Default.Save();
		}
		catch(Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	//Clean up any resources being used.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}
	
	void InitializeComponent()
	{
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ExclusionsPage));
		this.lblMaxLineCount = new System.Windows.Forms.Label();
		this.lblSkipTheseDocuments = new System.Windows.Forms.Label();
		this.updownMaxLineCount = new System.Windows.Forms.NumericUpDown();
		this.txtExclusions = new System.Windows.Forms.TextBox();
		this.lblCodeMap = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.updownMaxLineCount)).BeginInit();
		this.SuspendLayout();
		//
		// lblMaxLineCount
		//
		this.lblMaxLineCount.AutoSize = true;
		this.lblMaxLineCount.Location = new System.Drawing.Point(5, 7);
		this.lblMaxLineCount.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.lblMaxLineCount.Name = "lblMaxLineCount";
		this.lblMaxLineCount.Size = new System.Drawing.Size(585, 25);
		this.lblMaxLineCount.TabIndex = 0;
		this.lblMaxLineCount.Text = "Completely skip parsing documents bigger than (line count):";
		//
		// lblSkipTheseDocuments
		//
		this.lblSkipTheseDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.lblSkipTheseDocuments.Location = new System.Drawing.Point(5, 212);
		this.lblSkipTheseDocuments.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.lblSkipTheseDocuments.Name = "lblSkipTheseDocuments";
		this.lblSkipTheseDocuments.Size = new System.Drawing.Size(980, 39);
		this.lblSkipTheseDocuments.TabIndex = 3;
		this.lblSkipTheseDocuments.Text = "Additionally, skip these code documents (separate multiple items by semicolon):";
		//
		// updownMaxLineCount
		//
		this.updownMaxLineCount.Increment = new decimal(new int[] {
        1000,
        0,
        0,
        0});
		this.updownMaxLineCount.Location = new System.Drawing.Point(585, 3);
		this.updownMaxLineCount.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
		this.updownMaxLineCount.Maximum = new decimal(new int[] {
        500000,
        0,
        0,
        0});
		this.updownMaxLineCount.Minimum = new decimal(new int[] {
        1000,
        0,
        0,
        0});
		this.updownMaxLineCount.Name = "updownMaxLineCount";
		this.updownMaxLineCount.Size = new System.Drawing.Size(131, 31);
		this.updownMaxLineCount.TabIndex = 1;
		this.updownMaxLineCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.updownMaxLineCount.Value = new decimal(new int[] {
        30000,
        0,
        0,
        0});
		//
		// txtExclusions
		//
		this.txtExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtExclusions.Location = new System.Drawing.Point(8, 251);
		this.txtExclusions.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
		this.txtExclusions.Name = "txtExclusions";
		this.txtExclusions.Size = new System.Drawing.Size(977, 31);
		this.txtExclusions.TabIndex = 4;
        this.txtExclusions.Text = "T4MVC.*";
		//
		// lblCodeMap
		//
		this.lblCodeMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.lblCodeMap.Location = new System.Drawing.Point(5, 99);
		this.lblCodeMap.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.lblCodeMap.Name = "lblCodeMap";
		this.lblCodeMap.Size = new System.Drawing.Size(980, 115);
		this.lblCodeMap.TabIndex = 2;
		this.lblCodeMap.Text = resources.GetString("lblCodeMap.Text");
		//
		// Exclusions
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.lblMaxLineCount);
		this.Controls.Add(this.lblSkipTheseDocuments);
		this.Controls.Add(this.updownMaxLineCount);
		this.Controls.Add(this.txtExclusions);
		this.Controls.Add(this.lblCodeMap);
		this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
		this.MaximumSize = new System.Drawing.Size(1000, 700);
		this.MinimumSize = new System.Drawing.Size(1000, 700);
		this.Name = "Exclusions";
		this.Size = new System.Drawing.Size(1000, 700);
		this.Load += new System.EventHandler(this.Exclusions_Load);
		((System.ComponentModel.ISupportInitialize)(this.updownMaxLineCount)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
    #endregion
}
