/*
 * Options page with four check boxes for comment text markers: bold, italic, strikethrough and
 * underline. LoadSettings copies the XComments settings into the boxes. SaveSettings writes the
 * boxes back and saves the settings. Errors in either are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.XComments;

internal sealed class WordFormattingPanel : OptionsPageBase {
	private IContainer components;
	private System.Windows.Forms.CheckBox chkMkRemoved;
	private System.Windows.Forms.CheckBox chkMkBold;
	private System.Windows.Forms.CheckBox chkMkItalic;
	private System.Windows.Forms.CheckBox chkMkUnderline;

	public WordFormattingPanel() : base("Bold, Italic, etc") {
		InitializeComponent();
		// Runs after InitializeComponent, because the check boxes must exist before they are added
		// to the searchable list.
		GetSearchableControls().AddRange(new List<Control> {chkMkItalic, chkMkBold, chkMkRemoved, chkMkUnderline});
	}

	public override void LoadSettings() {
		try {
			chkMkItalic.Checked = Settings.Default.XC_MkItalic;
			chkMkBold.Checked = Settings.Default.XC_MkBold;
			chkMkRemoved.Checked = Settings.Default.XC_MkRemoved;
			chkMkUnderline.Checked = Settings.Default.XC_MkUnderline;
		} catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	public override void SaveSettings() {
		try {
			Settings.Default.XC_MkItalic = chkMkItalic.Checked;
			Settings.Default.XC_MkBold = chkMkBold.Checked;
			Settings.Default.XC_MkRemoved = chkMkRemoved.Checked;
			Settings.Default.XC_MkUnderline = chkMkUnderline.Checked;
			// A single Save persists all four values together.
			Settings.Default.Save();
		} catch (Exception ex) {
			DebugLog.LogException(ex);
		}
	}

	private void WordFormattingPanel_Load(object sender, EventArgs e) {}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Lays the boxes out for 192 DPI autoscaling on a page fixed at 1000 by 700 by its equal
	/// minimum and maximum sizes.
	/// </summary>
	private void InitializeComponent() {
		chkMkRemoved = new CheckBox();
		chkMkBold = new CheckBox();
		chkMkItalic = new CheckBox();
		chkMkUnderline = new CheckBox();
		SuspendLayout();
		// 
		// chkMkRemoved
		// 
		chkMkRemoved.AutoSize = true;
		chkMkRemoved.Location = new System.Drawing.Point(10, 98);
		chkMkRemoved.Margin = new Padding(6);
		chkMkRemoved.Name = "chkMkRemoved";
		chkMkRemoved.Size = new System.Drawing.Size(684, 29);
		chkMkRemoved.TabIndex = 2;
		chkMkRemoved.Text = "Strikethrough: enclose part of comment text with ~ (ex: ~removed~)";
		chkMkRemoved.UseVisualStyleBackColor = true;
		// 
		// chkMkBold
		// 
		chkMkBold.AutoSize = true;
		chkMkBold.Location = new System.Drawing.Point(10, 6);
		chkMkBold.Margin = new Padding(6);
		chkMkBold.Name = "chkMkBold";
		chkMkBold.Size = new System.Drawing.Size(569, 29);
		chkMkBold.TabIndex = 0;
		chkMkBold.Text = "Bold: enclose part of comment text with ** (ex: **bold**)";
		chkMkBold.UseVisualStyleBackColor = true;
		// 
		// chkMkItalic
		// 
		chkMkItalic.AutoSize = true;
		chkMkItalic.Location = new System.Drawing.Point(10, 52);
		chkMkItalic.Margin = new Padding(6);
		chkMkItalic.Name = "chkMkItalic";
		chkMkItalic.Size = new System.Drawing.Size(549, 29);
		chkMkItalic.TabIndex = 1;
		chkMkItalic.Text = "Italic: enclose part of comment text with * (ex: *italic*)";
		chkMkItalic.UseVisualStyleBackColor = true;
		// 
		// chkMkUnderline
		// 
		chkMkUnderline.AutoSize = true;
		chkMkUnderline.Location = new System.Drawing.Point(10, 144);
		chkMkUnderline.Margin = new Padding(6);
		chkMkUnderline.Name = "chkMkUnderline";
		chkMkUnderline.Size = new System.Drawing.Size(654, 29);
		chkMkUnderline.TabIndex = 3;
		chkMkUnderline.Text = "Underline: enclose part of comment text with _ (ex: _underline_)";
		chkMkUnderline.UseVisualStyleBackColor = true;
		// 
		// WordFormatting
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
		AutoScaleMode = AutoScaleMode.Dpi;
		Controls.Add(chkMkUnderline);
		Controls.Add(chkMkRemoved);
		Controls.Add(chkMkBold);
		Controls.Add(chkMkItalic);
		Margin = new Padding(4);
		MaximumSize = new System.Drawing.Size(1000, 700);
		MinimumSize = new System.Drawing.Size(1000, 700);
		Name = "WordFormatting";
		Size = new System.Drawing.Size(1000, 700);
		Load += WordFormattingPanel_Load;
		ResumeLayout(false);
		PerformLayout();
	}
}
