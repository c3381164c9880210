using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.EVE;

sealed class CflBehaviorPage : OptionsPageBase
{
    //Required designer variable.
    private IContainer components;
    CheckBox chkBranchLinesTryCatchBlocks, chkBranchLinesMethodBodies;
    Label lblBranchLineOptionals;
    CheckBox chkBranchLinesEnabled, chkEnableCflSuperEmphasis;
    ComboBox cmbCflSuperEmphasis;
    Label lblCflSuperEmphasis;
    Label lblCflSuperEmphasis2;
    CheckBox chkBranchLinesTypeBodies;
    CheckBox chkEnableCflCollapser, chkCflCollapseAtDoubleClick;

	public CflBehaviorPage() : base("Behavior")
	{
		InitializeComponent();
        GetSearchableControls().AddRange(new List<Control>{
            chkBranchLinesEnabled,
            chkEnableCflSuperEmphasis,
            lblCflSuperEmphasis,
            chkBranchLinesMethodBodies,
            chkBranchLinesTryCatchBlocks,
            chkBranchLinesTypeBodies
        });
    }

	void CflBehaviorPage_Load(object sender, EventArgs e)
	{
		AlignRow(lblCflSuperEmphasis, cmbCflSuperEmphasis, lblCflSuperEmphasis2, null, null);
	}
	public override void LoadSettings()
	{
		try
		{
			cmbCflSuperEmphasis.Text = Convert.ToString(Settings.Default.EVE_BranchLinesSuperEmphasisOversize);
			chkEnableCflSuperEmphasis.Checked = Settings.Default.EVE_BranchLinesSuperEmphasis;
			chkEnableCflCollapser.Checked = Settings.Default.EVE_CFL_CollapserEnabled;
			chkCflCollapseAtDoubleClick.Checked = Settings.Default.EVE_CFL_CollapseAtDoubleClick;
			chkBranchLinesMethodBodies.Checked = Settings.Default.EVE_BranchLinesAlsoForMethodBodies;
			chkBranchLinesTryCatchBlocks.Checked = Settings.Default.EVE_BranchLinesAlsoForTryCatch;
			chkBranchLinesTypeBodies.Checked = Settings.Default.EVE_BranchLinesAlsoForTypeBodies;
			chkBranchLinesEnabled.Checked = Settings.Default.EVE_BranchLinesEnabled;
			chkBranchLinesEnabled_CheckedChanged(null, null);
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
			Settings.Default.EVE_BranchLinesEnabled = chkBranchLinesEnabled.Checked;
			Settings.Default.EVE_BranchLinesSuperEmphasis = chkEnableCflSuperEmphasis.Checked;
			Settings.Default.EVE_BranchLinesSuperEmphasisOversize = Convert.ToInt32(cmbCflSuperEmphasis.Text);
			Settings.Default.EVE_CFL_CollapserEnabled = chkEnableCflCollapser.Checked;
			Settings.Default.EVE_CFL_CollapseAtDoubleClick = chkCflCollapseAtDoubleClick.Checked;
			Settings.Default.EVE_BranchLinesAlsoForMethodBodies = chkBranchLinesMethodBodies.Checked;
			Settings.Default.EVE_BranchLinesAlsoForTryCatch = chkBranchLinesTryCatchBlocks.Checked;
			Settings.Default.EVE_BranchLinesAlsoForTypeBodies = chkBranchLinesTypeBodies.Checked;
			Settings.Default.Save();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	void chkBranchLinesEnabled_CheckedChanged(object sender, EventArgs e)
	{
		if (chkBranchLinesEnabled.Checked)
		{
			chkEnableCflCollapser.Enabled =
				lblBranchLineOptionals.Enabled = 
				chkEnableCflSuperEmphasis.Enabled =
				chkBranchLinesMethodBodies.Enabled = 
				chkBranchLinesTryCatchBlocks.Enabled = 
				chkBranchLinesTypeBodies.Enabled = true;

			chkEnableCflSuperEmphasis_CheckedChanged(null, null);
			chkEnableCflCollapser_CheckedChanged(null, null);
		}
		else
			chkEnableCflCollapser.Enabled =
				chkCflCollapseAtDoubleClick.Enabled =
				lblBranchLineOptionals.Enabled = 
				lblCflSuperEmphasis.Enabled =
				cmbCflSuperEmphasis.Enabled =
				lblCflSuperEmphasis2.Enabled =
				chkEnableCflSuperEmphasis.Enabled =
				chkBranchLinesMethodBodies.Enabled = 
				chkBranchLinesTryCatchBlocks.Enabled = 
				chkBranchLinesTypeBodies.Enabled = false;
	}
	void chkEnableCflSuperEmphasis_CheckedChanged(object sender, EventArgs e)
	{
        lblCflSuperEmphasis.Enabled =
        cmbCflSuperEmphasis.Enabled =
        lblCflSuperEmphasis2.Enabled = chkEnableCflSuperEmphasis.Checked;
	}
	void chkEnableCflCollapser_CheckedChanged(object sender, EventArgs e)
	{
		chkCflCollapseAtDoubleClick.Enabled = chkEnableCflCollapser.Checked;
	}

	//Clean up any resources being used.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

    #region Designer(Partial) Methods

	void InitializeComponent()
	{
		this.chkBranchLinesTryCatchBlocks = new System.Windows.Forms.CheckBox();
		this.chkBranchLinesMethodBodies = new System.Windows.Forms.CheckBox();
		this.lblBranchLineOptionals = new System.Windows.Forms.Label();
		this.chkBranchLinesEnabled = new System.Windows.Forms.CheckBox();
		this.chkEnableCflSuperEmphasis = new System.Windows.Forms.CheckBox();
		this.cmbCflSuperEmphasis = new System.Windows.Forms.ComboBox();
		this.lblCflSuperEmphasis = new System.Windows.Forms.Label();
		this.lblCflSuperEmphasis2 = new System.Windows.Forms.Label();
		this.chkBranchLinesTypeBodies = new System.Windows.Forms.CheckBox();
		this.chkEnableCflCollapser = new System.Windows.Forms.CheckBox();
		this.chkCflCollapseAtDoubleClick = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		//
		// chkBranchLinesTryCatchBlocks
		//
		this.chkBranchLinesTryCatchBlocks.AutoSize = true;
		this.chkBranchLinesTryCatchBlocks.Location = new System.Drawing.Point(80, 362);
		this.chkBranchLinesTryCatchBlocks.Margin = new System.Windows.Forms.Padding(6);
		this.chkBranchLinesTryCatchBlocks.Name = "chkBranchLinesTryCatchBlocks";
		this.chkBranchLinesTryCatchBlocks.Size = new System.Drawing.Size(143, 29);
		this.chkBranchLinesTryCatchBlocks.TabIndex = 9;
		this.chkBranchLinesTryCatchBlocks.Text = "Try blocks";
		this.chkBranchLinesTryCatchBlocks.UseVisualStyleBackColor = true;
		//
		// chkBranchLinesMethodBodies
		//
		this.chkBranchLinesMethodBodies.AutoSize = true;
		this.chkBranchLinesMethodBodies.Location = new System.Drawing.Point(80, 316);
		this.chkBranchLinesMethodBodies.Margin = new System.Windows.Forms.Padding(6);
		this.chkBranchLinesMethodBodies.Name = "chkBranchLinesMethodBodies";
		this.chkBranchLinesMethodBodies.Size = new System.Drawing.Size(364, 29);
		this.chkBranchLinesMethodBodies.TabIndex = 8;
		this.chkBranchLinesMethodBodies.Text = "Methods, properties and lambdas";
		this.chkBranchLinesMethodBodies.UseVisualStyleBackColor = true;
		//
		// lblBranchLineOptionals
		//
		this.lblBranchLineOptionals.AutoSize = true;
		this.lblBranchLineOptionals.Location = new System.Drawing.Point(40, 272);
		this.lblBranchLineOptionals.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		this.lblBranchLineOptionals.Name = "lblBranchLineOptionals";
		this.lblBranchLineOptionals.Size = new System.Drawing.Size(281, 25);
		this.lblBranchLineOptionals.TabIndex = 7;
		this.lblBranchLineOptionals.Text = "Also add code flow lines for:";
		//
		// chkBranchLinesEnabled
		//
		this.chkBranchLinesEnabled.AutoSize = true;
		this.chkBranchLinesEnabled.Location = new System.Drawing.Point(9, 7);
		this.chkBranchLinesEnabled.Margin = new System.Windows.Forms.Padding(6);
		this.chkBranchLinesEnabled.Name = "chkBranchLinesEnabled";
		this.chkBranchLinesEnabled.Size = new System.Drawing.Size(616, 29);
		this.chkBranchLinesEnabled.TabIndex = 0;
		this.chkBranchLinesEnabled.Text = "Add code flow lines (applies to C# and VB code documents)";
		this.chkBranchLinesEnabled.UseVisualStyleBackColor = true;
		this.chkBranchLinesEnabled.CheckedChanged += new System.EventHandler(this.chkBranchLinesEnabled_CheckedChanged);
		//
		// chkEnableCflSuperEmphasis
		//
		this.chkEnableCflSuperEmphasis.AutoSize = true;
		this.chkEnableCflSuperEmphasis.Location = new System.Drawing.Point(45, 168);
		this.chkEnableCflSuperEmphasis.Margin = new System.Windows.Forms.Padding(6);
		this.chkEnableCflSuperEmphasis.Name = "chkEnableCflSuperEmphasis";
		this.chkEnableCflSuperEmphasis.Size = new System.Drawing.Size(692, 29);
		this.chkEnableCflSuperEmphasis.TabIndex = 3;
		this.chkEnableCflSuperEmphasis.Text = "Enable code flow lines super emphasis toggle (Alt+Click on the line)";
		this.chkEnableCflSuperEmphasis.UseVisualStyleBackColor = true;
		this.chkEnableCflSuperEmphasis.CheckedChanged += new System.EventHandler(this.chkEnableCflSuperEmphasis_CheckedChanged);
		//
		// cmbCflSuperEmphasis
		//
		this.cmbCflSuperEmphasis.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
		this.cmbCflSuperEmphasis.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cmbCflSuperEmphasis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbCflSuperEmphasis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.cmbCflSuperEmphasis.FormattingEnabled = true;
		this.cmbCflSuperEmphasis.Items.AddRange(new object[] {
					"200",
					"300"});
		this.cmbCflSuperEmphasis.Location = new System.Drawing.Point(483, 207);
		this.cmbCflSuperEmphasis.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
		this.cmbCflSuperEmphasis.Name = "cmbCflSuperEmphasis";
		this.cmbCflSuperEmphasis.Size = new System.Drawing.Size(112, 33);
		this.cmbCflSuperEmphasis.TabIndex = 5;
		//
		// lblCflSuperEmphasis
		//
		this.lblCflSuperEmphasis.AutoSize = true;
		this.lblCflSuperEmphasis.Location = new System.Drawing.Point(75, 210);
		this.lblCflSuperEmphasis.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.lblCflSuperEmphasis.Name = "lblCflSuperEmphasis";
		this.lblCflSuperEmphasis.Size = new System.Drawing.Size(398, 25);
		this.lblCflSuperEmphasis.TabIndex = 4;
		this.lblCflSuperEmphasis.Text = "Super emphasis line thickness increase:";
		//
		// lblCflSuperEmphasis2
		//
		this.lblCflSuperEmphasis2.AutoSize = true;
		this.lblCflSuperEmphasis2.Location = new System.Drawing.Point(605, 210);
		this.lblCflSuperEmphasis2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.lblCflSuperEmphasis2.Name = "lblCflSuperEmphasis2";
		this.lblCflSuperEmphasis2.Size = new System.Drawing.Size(31, 25);
		this.lblCflSuperEmphasis2.TabIndex = 6;
		this.lblCflSuperEmphasis2.Text = "%";
		//
		// chkBranchLinesTypeBodies
		//
		this.chkBranchLinesTypeBodies.AutoSize = true;
		this.chkBranchLinesTypeBodies.Location = new System.Drawing.Point(80, 408);
		this.chkBranchLinesTypeBodies.Margin = new System.Windows.Forms.Padding(6);
		this.chkBranchLinesTypeBodies.Name = "chkBranchLinesTypeBodies";
		this.chkBranchLinesTypeBodies.Size = new System.Drawing.Size(162, 29);
		this.chkBranchLinesTypeBodies.TabIndex = 10;
		this.chkBranchLinesTypeBodies.Text = "Type bodies";
		this.chkBranchLinesTypeBodies.UseVisualStyleBackColor = true;
		//
		// chkEnableCflCollapser
		//
		this.chkEnableCflCollapser.AutoSize = true;
		this.chkEnableCflCollapser.Location = new System.Drawing.Point(45, 67);
		this.chkEnableCflCollapser.Margin = new System.Windows.Forms.Padding(6);
		this.chkEnableCflCollapser.Name = "chkEnableCflCollapser";
		this.chkEnableCflCollapser.Size = new System.Drawing.Size(535, 29);
		this.chkEnableCflCollapser.TabIndex = 1;
		this.chkEnableCflCollapser.Text = "Enable code flow lines collapsing (Click on the line)";
		this.chkEnableCflCollapser.UseVisualStyleBackColor = true;
		this.chkEnableCflCollapser.CheckedChanged += new System.EventHandler(this.chkEnableCflCollapser_CheckedChanged);
		//
		// chkCflCollapseAtDoubleClick
		//
		this.chkCflCollapseAtDoubleClick.AutoSize = true;
		this.chkCflCollapseAtDoubleClick.Location = new System.Drawing.Point(80, 108);
		this.chkCflCollapseAtDoubleClick.Margin = new System.Windows.Forms.Padding(6);
		this.chkCflCollapseAtDoubleClick.Name = "chkCflCollapseAtDoubleClick";
		this.chkCflCollapseAtDoubleClick.Size = new System.Drawing.Size(422, 29);
		this.chkCflCollapseAtDoubleClick.TabIndex = 2;
		this.chkCflCollapseAtDoubleClick.Text = "Collapse at double-click instead of click";
		this.chkCflCollapseAtDoubleClick.UseVisualStyleBackColor = true;
		//
		// CFLBehavior
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.chkBranchLinesTypeBodies);
		this.Controls.Add(this.lblCflSuperEmphasis2);
		this.Controls.Add(this.cmbCflSuperEmphasis);
		this.Controls.Add(this.lblCflSuperEmphasis);
		this.Controls.Add(this.chkEnableCflSuperEmphasis);
		this.Controls.Add(this.chkBranchLinesTryCatchBlocks);
		this.Controls.Add(this.chkBranchLinesMethodBodies);
		this.Controls.Add(this.lblBranchLineOptionals);
		this.Controls.Add(this.chkBranchLinesEnabled);
		this.Controls.Add(this.chkCflCollapseAtDoubleClick);
		this.Controls.Add(this.chkEnableCflCollapser);
		this.Margin = new System.Windows.Forms.Padding(4);
		this.MaximumSize = new System.Drawing.Size(1000, 700);
		this.MinimumSize = new System.Drawing.Size(1000, 700);
		this.Name = "CFLBehavior";
		this.Size = new System.Drawing.Size(1000, 700);
		this.Load += new System.EventHandler(this.CflBehaviorPage_Load);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
    #endregion
}
