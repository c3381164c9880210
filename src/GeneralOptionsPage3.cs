/*
 * Options page with three checkboxes for rich comments: hide markers, hide the comment token on
 * separator lines, and hide it on header, large and colored lines. LoadSettings copies the stored
 * values into the boxes, and SaveSettings writes them back and saves them. Errors in either are
 * logged rather than raised. The three boxes are also registered as the page's searchable
 * controls.
 */
using SyvoRix.CodeSMART.Features.XComments;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class GeneralOptionsPage3 : OptionsPageBase
{
#pragma warning disable 649
	private IContainer components;
	private CheckBox chkHideMarkers;
	private CheckBox chkHideCommentTokenForSepLines;
	private CheckBox chkHideCommentTokenForHeaderEtcLines;
	private Label label1;
#pragma warning restore 649

	public GeneralOptionsPage3() : base("General")
	{
		this.InitializeComponent();
		// This must come after InitializeComponent, because the checkbox fields are null until it
		// creates them.
		GetSearchableControls().AddRange(new List<Control>
		{
			this.chkHideMarkers,
			this.chkHideCommentTokenForSepLines,
			this.chkHideCommentTokenForHeaderEtcLines
		});
	}

	private void GeneralOptionsPage3_Load(object sender, EventArgs e)
	{
	}

	public override void LoadSettings()
	{
		try
		{
			this.chkHideMarkers.Checked = Settings.Default.XC_HideMarkers;
			this.chkHideCommentTokenForSepLines.Checked = Settings.Default.XC_AlsoHideCommentTokenForSeparatorLines;
			this.chkHideCommentTokenForHeaderEtcLines.Checked = Settings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines;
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
			Settings.Default.XC_HideMarkers = this.chkHideMarkers.Checked;
			Settings.Default.XC_AlsoHideCommentTokenForSeparatorLines = this.chkHideCommentTokenForSepLines.Checked;
			Settings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines = this.chkHideCommentTokenForHeaderEtcLines.Checked;
			Settings.Default.Save();
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// AutoScaleDimensions of 192 with DPI scaling means the pixel sizes set here are for 192 DPI;
	/// at 96 DPI they are halved.
	/// </summary>
	private void InitializeComponent()
	{
		this.chkHideMarkers = new CheckBox();
		this.chkHideCommentTokenForSepLines = new CheckBox();
		this.chkHideCommentTokenForHeaderEtcLines = new CheckBox();
		this.label1 = new Label();
		base.SuspendLayout();
		this.chkHideMarkers.AutoSize = true;
		this.chkHideMarkers.Location = new Point(10, 6);
		this.chkHideMarkers.Margin = new Padding(6);
		this.chkHideMarkers.Name = "chkHideMarkers";
		this.chkHideMarkers.Size = new Size(514, 29);
		this.chkHideMarkers.TabIndex = 0;
		this.chkHideMarkers.Text = "Hide rich comment markers, only show formatting";
		this.chkHideMarkers.UseVisualStyleBackColor = true;
		this.chkHideCommentTokenForSepLines.AutoSize = true;
		this.chkHideCommentTokenForSepLines.Location = new Point(10, 83);
		this.chkHideCommentTokenForSepLines.Margin = new Padding(6);
		this.chkHideCommentTokenForSepLines.Name = "chkHideCommenTokenForSepLines";
		this.chkHideCommentTokenForSepLines.Size = new Size(651, 29);
		this.chkHideCommentTokenForSepLines.TabIndex = 1;
		this.chkHideCommentTokenForSepLines.Text = "Hide the comment token (i.e. // in C#, ' in VB) for separator lines";
		this.chkHideCommentTokenForSepLines.UseVisualStyleBackColor = true;
		this.chkHideCommentTokenForHeaderEtcLines.AutoSize = true;
		this.chkHideCommentTokenForHeaderEtcLines.Location = new Point(10, 129);
		this.chkHideCommentTokenForHeaderEtcLines.Margin = new Padding(6);
		this.chkHideCommentTokenForHeaderEtcLines.Name = "chkHideCommenTokenForHEtcLines";
		this.chkHideCommentTokenForHeaderEtcLines.Size = new Size(806, 29);
		this.chkHideCommentTokenForHeaderEtcLines.TabIndex = 2;
		this.chkHideCommentTokenForHeaderEtcLines.Text = "Hide the comment token (i.e. // in C#, ' in VB) for header, large and colored lines";
		this.chkHideCommentTokenForHeaderEtcLines.UseVisualStyleBackColor = true;
		this.label1.AutoSize = true;
		this.label1.Location = new Point(39, 164);
		this.label1.Name = "label1";
		this.label1.Size = new Size(414, 25);
		this.label1.TabIndex = 3;
		this.label1.Text = "(this does not apply to markup languages)";
		base.AutoScaleDimensions = new SizeF(192f, 192f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.Controls.Add(this.label1);
		base.Controls.Add(this.chkHideCommentTokenForHeaderEtcLines);
		base.Controls.Add(this.chkHideCommentTokenForSepLines);
		base.Controls.Add(this.chkHideMarkers);
		base.Margin = new Padding(4);
		base.MaximumSize = new Size(1000, 700);
		base.MinimumSize = new Size(1000, 700);
		base.Name = "General";
		base.Size = new Size(1000, 700);
		base.Load += this.GeneralOptionsPage3_Load;
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
