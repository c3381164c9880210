/*
 * Options page for the rich comment line styles. LoadSettings copies Settings.Default into the
 * check boxes and percent combo boxes, and SaveSettings writes them back and saves. Each size
 * check box enables or disables its percent combo box, both on load and whenever it changes. When
 * the page loads, each size row is aligned and the colour note labels are pushed down to fit the
 * wrapped note text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.XComments;

	internal sealed class LineFormattingForm: OptionsPageBase
	{
		/// <summary>
		/// Dispose releases this container only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CheckBox checkBoxRemoved;
		private CheckBox checkBoxQuestion;
		private CheckBox checkBoxImportant;
		private CheckBox checkBoxMkHeader;
		private ComboBox comboBoxSizeSmall;
		private ComboBox comboBoxSizeXLarge;
		private ComboBox comboBoxSizeLarge;
		private ComboBox comboBoxSizeXSmall;
		private CheckBox checkBoxXSmall;
		private CheckBox checkBoxSmall;
		private CheckBox checkBoxXLarge;
		private CheckBox checkBoxLarge;
		private Label labelNoteColors;
		private Label labelNoteColorsDetail2;
		private Label labelNoteColorsDetail3;
		private Label labelNoteColorsDetail4;
		private Label labelNoteColorsDetail5;
		private Label labelNoteColorsDetail1;
		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays the page out for 192 DPI with DPI auto-scaling and fixes its size at 1000 by 700,
		/// since minimum and maximum match. Event handlers are attached after the controls are set
		/// up, so the property assignments here do not trigger them.
		/// </summary>
		private void InitializeComponent()
		{
			checkBoxRemoved = new System.Windows.Forms.CheckBox();
			checkBoxQuestion = new System.Windows.Forms.CheckBox();
			checkBoxImportant = new System.Windows.Forms.CheckBox();
			checkBoxMkHeader = new System.Windows.Forms.CheckBox();
			comboBoxSizeSmall = new System.Windows.Forms.ComboBox();
			comboBoxSizeXLarge = new System.Windows.Forms.ComboBox();
			comboBoxSizeLarge = new System.Windows.Forms.ComboBox();
			comboBoxSizeXSmall = new System.Windows.Forms.ComboBox();
			checkBoxXSmall = new System.Windows.Forms.CheckBox();
			checkBoxSmall = new System.Windows.Forms.CheckBox();
			checkBoxXLarge = new System.Windows.Forms.CheckBox();
			checkBoxLarge = new System.Windows.Forms.CheckBox();
			labelNoteColors = new System.Windows.Forms.Label();
			labelNoteColorsDetail2 = new System.Windows.Forms.Label();
			labelNoteColorsDetail3 = new System.Windows.Forms.Label();
			labelNoteColorsDetail5 = new System.Windows.Forms.Label();
			labelNoteColorsDetail4 = new System.Windows.Forms.Label();
			labelNoteColorsDetail1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//checkBoxRemoved
			//
			this.checkBoxRemoved.AutoSize = true;
			this.checkBoxRemoved.Location = new System.Drawing.Point(10, 98);
			this.checkBoxRemoved.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxRemoved.Name = "chkRemoved";
			this.checkBoxRemoved.Size = new System.Drawing.Size(726, 29);
			this.checkBoxRemoved.TabIndex = 2;
			this.checkBoxRemoved.Text = "Removed (//x or //~ in C#/C++/F#, \'x or \'~ in VB, \x3c!--x or \x3c!--~ in markup)";
			this.checkBoxRemoved.UseVisualStyleBackColor = true;
			//
			//checkBoxQuestion
			//
			this.checkBoxQuestion.AutoSize = true;
			this.checkBoxQuestion.Location = new System.Drawing.Point(10, 52);
			this.checkBoxQuestion.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxQuestion.Name = "chkQuestion";
			this.checkBoxQuestion.Size = new System.Drawing.Size(547, 29);
			this.checkBoxQuestion.TabIndex = 1;
			this.checkBoxQuestion.Text = "Question (//? in C#/C++/F#, \'? in VB, \x3c!--? in markup)";
			this.checkBoxQuestion.UseVisualStyleBackColor = true;
			//
			//checkBoxImportant
			//
			this.checkBoxImportant.AutoSize = true;
			this.checkBoxImportant.Location = new System.Drawing.Point(10, 6);
			this.checkBoxImportant.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxImportant.Name = "chkImportant";
			this.checkBoxImportant.Size = new System.Drawing.Size(532, 29);
			this.checkBoxImportant.TabIndex = 0;
			this.checkBoxImportant.Text = "Important (//! in C#/C++/F#, \'! in VB, \x3c!--! in markup)";
			this.checkBoxImportant.UseVisualStyleBackColor = true;
			//
			//checkBoxMkHeader
			//
			this.checkBoxMkHeader.AutoSize = true;
			this.checkBoxMkHeader.Location = new System.Drawing.Point(10, 364);
			this.checkBoxMkHeader.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxMkHeader.Name = "chkMkHeader";
			this.checkBoxMkHeader.Size = new System.Drawing.Size(812, 29);
			this.checkBoxMkHeader.TabIndex = 11;
			this.checkBoxMkHeader.Text = "Header, markdown style (//#..., //##... etc in C#, \'#..., \'##... etc in VB) level" +
	"s 1 to 6";
			this.checkBoxMkHeader.UseVisualStyleBackColor = true;
			//
			//comboBoxSizeSmall
			//
			this.comboBoxSizeSmall.FormattingEnabled = true;
			this.comboBoxSizeSmall.Items.AddRange(new object[] { "95", "90", "85", "80", "75", "70", "65", "60", "55", "50" });
			this.comboBoxSizeSmall.Location = new System.Drawing.Point(696, 252);
			this.comboBoxSizeSmall.Margin = new System.Windows.Forms.Padding(6);
			this.comboBoxSizeSmall.Name = "cmbSizeSmall";
			this.comboBoxSizeSmall.Size = new System.Drawing.Size(98, 33);
			this.comboBoxSizeSmall.TabIndex = 8;
			//
			//comboBoxSizeXLarge
			//
			this.comboBoxSizeXLarge.FormattingEnabled = true;
			this.comboBoxSizeXLarge.Items.AddRange(new object[] { "110", "120", "130", "140", "150", "160", "170", "180", "190", "200", "240", "300", "360", "450" });
			this.comboBoxSizeXLarge.Location = new System.Drawing.Point(824, 206);
			this.comboBoxSizeXLarge.Margin = new System.Windows.Forms.Padding(6);
			this.comboBoxSizeXLarge.Name = "cmbSizeXLarge";
			this.comboBoxSizeXLarge.Size = new System.Drawing.Size(98, 33);
			this.comboBoxSizeXLarge.TabIndex = 6;
			//
			//comboBoxSizeLarge
			//
			this.comboBoxSizeLarge.FormattingEnabled = true;
			this.comboBoxSizeLarge.Items.AddRange(new object[] { "110", "120", "130", "140", "150", "160", "170", "180", "190", "200", "240", "300", "360", "450" });
			this.comboBoxSizeLarge.Location = new System.Drawing.Point(724, 160);
			this.comboBoxSizeLarge.Margin = new System.Windows.Forms.Padding(6);
			this.comboBoxSizeLarge.Name = "cmbSizeLarge";
			this.comboBoxSizeLarge.Size = new System.Drawing.Size(98, 33);
			this.comboBoxSizeLarge.TabIndex = 4;
			//
			//comboBoxSizeXSmall
			//
			this.comboBoxSizeXSmall.FormattingEnabled = true;
			this.comboBoxSizeXSmall.Items.AddRange(new object[] { "95", "90", "85", "80", "75", "70", "65", "60", "55", "50" });
			this.comboBoxSizeXSmall.Location = new System.Drawing.Point(774, 298);
			this.comboBoxSizeXSmall.Margin = new System.Windows.Forms.Padding(6);
			this.comboBoxSizeXSmall.Name = "cmbSizeXSmall";
			this.comboBoxSizeXSmall.Size = new System.Drawing.Size(98, 33);
			this.comboBoxSizeXSmall.TabIndex = 10;
			//
			//checkBoxXSmall
			//
			this.checkBoxXSmall.AutoSize = true;
			this.checkBoxXSmall.Location = new System.Drawing.Point(10, 300);
			this.checkBoxXSmall.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxXSmall.Name = "chkXSmall";
			this.checkBoxXSmall.Size = new System.Drawing.Size(741, 29);
			this.checkBoxXSmall.TabIndex = 9;
			this.checkBoxXSmall.Text = "Extra small (//-- in C#/C++/F#, \'-- in VB, \x3c!---- in markup). Scale down (%):";
			this.checkBoxXSmall.UseVisualStyleBackColor = true;
			//
			//checkBoxSmall
			//
			this.checkBoxSmall.AutoSize = true;
			this.checkBoxSmall.Location = new System.Drawing.Point(10, 254);
			this.checkBoxSmall.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxSmall.Name = "chkSmall";
			this.checkBoxSmall.Size = new System.Drawing.Size(667, 29);
			this.checkBoxSmall.TabIndex = 7;
			this.checkBoxSmall.Text = "Small (//- in C#/C++/F#, \'- in VB, \x3c!--- in markup). Scale down (%):";
			this.checkBoxSmall.UseVisualStyleBackColor = true;
			//
			//checkBoxXLarge
			//
			this.checkBoxXLarge.AutoSize = true;
			this.checkBoxXLarge.Location = new System.Drawing.Point(10, 208);
			this.checkBoxXLarge.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxXLarge.Name = "chkXLarge";
			this.checkBoxXLarge.Size = new System.Drawing.Size(742, 29);
			this.checkBoxXLarge.TabIndex = 5;
			this.checkBoxXLarge.Text = "Extra large (//++ in C#/C++/F#, \'++ in VB, \x3c!--++ in markup). Scale up (%):";
			this.checkBoxXLarge.UseVisualStyleBackColor = true;
			//
			//checkBoxLarge
			//
			this.checkBoxLarge.AutoSize = true;
			this.checkBoxLarge.Location = new System.Drawing.Point(10, 162);
			this.checkBoxLarge.Margin = new System.Windows.Forms.Padding(6);
			this.checkBoxLarge.Name = "chkLarge";
			this.checkBoxLarge.Size = new System.Drawing.Size(657, 29);
			this.checkBoxLarge.TabIndex = 3;
			this.checkBoxLarge.Text = "Large (//+ in C#/C++/F#, \'+ in VB, \x3c!--+ in markup). Scale up (%):";
			this.checkBoxLarge.UseVisualStyleBackColor = true;
			//
			//labelNoteColors
			//
			this.labelNoteColors.Location = new System.Drawing.Point(6, 437);
			this.labelNoteColors.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColors.Name = "lblNoteColors";
			this.labelNoteColors.Size = new System.Drawing.Size(990, 69);
			this.labelNoteColors.TabIndex = 12;
			this.labelNoteColors.Text = "Note: Colors can only be changed in the Visual Studio \"Options\" dialog, \"Environ" +
	"ment / Fonts and Colors\" category. Please look for these items:";
			//
			//labelNoteColorsDetail2
			//
			this.labelNoteColorsDetail2.AutoSize = true;
			this.labelNoteColorsDetail2.Location = new System.Drawing.Point(10, 534);
			this.labelNoteColorsDetail2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColorsDetail2.Name = "lblNoteColorsDetail2";
			this.labelNoteColorsDetail2.Size = new System.Drawing.Size(403, 25);
			this.labelNoteColorsDetail2.TabIndex = 13;
			this.labelNoteColorsDetail2.Text = "- \"Comment, Rich, Important\" (simple, XL, XXL)";
			//
			//labelNoteColorsDetail3
			//
			this.labelNoteColorsDetail3.AutoSize = true;
			this.labelNoteColorsDetail3.Location = new System.Drawing.Point(10, 568);
			this.labelNoteColorsDetail3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColorsDetail3.Name = "lblNoteColorsDetail3";
			this.labelNoteColorsDetail3.Size = new System.Drawing.Size(406, 25);
			this.labelNoteColorsDetail3.TabIndex = 14;
			this.labelNoteColorsDetail3.Text = "- \"Comment, Rich, Question\"  (simple, XL, XXL)";
			//
			//labelNoteColorsDetail5
			//
			this.labelNoteColorsDetail5.AutoSize = true;
			this.labelNoteColorsDetail5.Location = new System.Drawing.Point(10, 636);
			this.labelNoteColorsDetail5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColorsDetail5.Name = "lblNoteColorsDetail5";
			this.labelNoteColorsDetail5.Size = new System.Drawing.Size(333, 25);
			this.labelNoteColorsDetail5.TabIndex = 16;
			this.labelNoteColorsDetail5.Text = "- \"Comment, Rich, Markdown\" (H1...H6)";
			//
			//labelNoteColorsDetail4
			//
			this.labelNoteColorsDetail4.AutoSize = true;
			this.labelNoteColorsDetail4.Location = new System.Drawing.Point(10, 602);
			this.labelNoteColorsDetail4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColorsDetail4.Name = "lblNoteColorsDetail4";
			this.labelNoteColorsDetail4.Size = new System.Drawing.Size(286, 25);
			this.labelNoteColorsDetail4.TabIndex = 15;
			this.labelNoteColorsDetail4.Text = "- \"Comment, Rich, Removed code\"";
			//
			//labelNoteColorsDetail1
			//
			this.labelNoteColorsDetail1.AutoSize = true;
			this.labelNoteColorsDetail1.Location = new System.Drawing.Point(10, 500);
			this.labelNoteColorsDetail1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelNoteColorsDetail1.Name = "lblNoteColorsDetail1";
			this.labelNoteColorsDetail1.Size = new System.Drawing.Size(322, 25);
			this.labelNoteColorsDetail1.TabIndex = 17;
			this.labelNoteColorsDetail1.Text = "- \"Comment, Rich\" (XS, XXS, XL, XXL)";
			//
			//LineFormatting
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(192, 192);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelNoteColorsDetail1);
			this.Controls.Add(this.labelNoteColorsDetail5);
			this.Controls.Add(this.labelNoteColorsDetail4);
			this.Controls.Add(this.labelNoteColorsDetail3);
			this.Controls.Add(this.labelNoteColorsDetail2);
			this.Controls.Add(this.labelNoteColors);
			this.Controls.Add(this.checkBoxMkHeader);
			this.Controls.Add(this.comboBoxSizeSmall);
			this.Controls.Add(this.comboBoxSizeXLarge);
			this.Controls.Add(this.checkBoxRemoved);
			this.Controls.Add(this.comboBoxSizeLarge);
			this.Controls.Add(this.checkBoxQuestion);
			this.Controls.Add(this.comboBoxSizeXSmall);
			this.Controls.Add(this.checkBoxImportant);
			this.Controls.Add(this.checkBoxXSmall);
			this.Controls.Add(this.checkBoxLarge);
			this.Controls.Add(this.checkBoxSmall);
			this.Controls.Add(this.checkBoxXLarge);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximumSize = new System.Drawing.Size(1000, 700);
			this.MinimumSize = new System.Drawing.Size(1000, 700);
			this.Name = "LineFormatting";
			this.Size = new System.Drawing.Size(1000, 700);
			this.checkBoxLarge.CheckedChanged += new System.EventHandler(this.CheckBoxLarge_CheckedChanged);
			this.checkBoxXLarge.CheckedChanged += new System.EventHandler(this.CheckBoxXLarge_CheckedChanged);
			this.checkBoxSmall.CheckedChanged += new System.EventHandler(this.CheckBoxSmall_CheckedChanged);
			this.checkBoxXSmall.CheckedChanged += new System.EventHandler(this.CheckBoxXSmall_CheckedChanged);
			this.Load += new System.EventHandler(this.LineFormatting_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// InitializeComponent must run first, or the list would receive null references. Only the
		/// check boxes and the main note label are made searchable; the combo boxes and detail
		/// labels are not.
		/// </summary>
		public LineFormattingForm(): base("Line Size and Color")
		{
			InitializeComponent();
			GetSearchableControls().AddRange(new List<Control> {
				checkBoxImportant,
				checkBoxQuestion,
				checkBoxRemoved,
				checkBoxLarge,
				checkBoxXLarge,
				checkBoxSmall,
				checkBoxXSmall,
				checkBoxMkHeader,
				labelNoteColors
			});
		}
		/// <summary>
		/// Lays out each size check box with its percent combo box when the page loads. The five
		/// detail labels are then passed to the colour note helper.
		/// </summary>
		private void LineFormatting_Load(object sender, EventArgs e)
		{
			AlignRow(checkBoxLarge, comboBoxSizeLarge);
			AlignRow(checkBoxXLarge, comboBoxSizeXLarge);
			AlignRow(checkBoxSmall, comboBoxSizeSmall);
			AlignRow(checkBoxXSmall, comboBoxSizeXSmall);
			// The count 5 covers all five detail labels passed; a smaller count would leave the
			// later ones in place.
			NoteAboutColors_(5, labelNoteColors, labelNoteColorsDetail1, labelNoteColorsDetail2, labelNoteColorsDetail3, labelNoteColorsDetail4, labelNoteColorsDetail5);
		}
		/// <summary>
		/// Fits the note label's height to its wrapped text, which grows with the font and zoom,
		/// and moves the first detailCount detail labels down by as much, keeping their spacing.
		/// </summary>
		private static void NoteAboutColors_(int detailCount, Label note, params Label[] details)
		{
			// A height of 0 leaves the height free, so this is the wrapped text height at the
			// current width. For example, preferred 103 against a height of 69 gives a shift of
			// 34, moving Detail1 from 500 to 534.
			int height = note.GetPreferredSize(new System.Drawing.Size(note.Width, 0)).Height;
			int shift = height - note.Height;
			// The labels are only ever moved down, never up.
			if (shift <= 0) {
				return;
			}
			note.Height = height;
			for (int i = 0; i < detailCount && i < details.Length; i++) {
				details[i].Top += shift;
			}
		}
		/// <summary>
		/// CheckedChanged fires only when the value changes, so Enabled is also set directly to
		/// cover a check box that already held the loaded value.
		/// </summary>
		public override void LoadSettings()
		{
			// An exception stops the remaining assignments; controls set before it keep their new
			// values, and the error is logged, not rethrown.
			try {
				checkBoxImportant.Checked = Settings.Default.XC_Important;
				checkBoxQuestion.Checked = Settings.Default.XC_Question;
				checkBoxRemoved.Checked = Settings.Default.XC_Removed;
				checkBoxLarge.Checked = Settings.Default.XC_XL;
				checkBoxXLarge.Checked = Settings.Default.XC_XXL;
				checkBoxSmall.Checked = Settings.Default.XC_XS;
				checkBoxXSmall.Checked = Settings.Default.XC_XXS;
				comboBoxSizeLarge.Text = Settings.Default.XC_PercentXL.ToString();
				comboBoxSizeLarge.Enabled = checkBoxLarge.Checked;
				comboBoxSizeXLarge.Text = Settings.Default.XC_PercentXXL.ToString();
				comboBoxSizeXLarge.Enabled = checkBoxXLarge.Checked;
				comboBoxSizeSmall.Text = Settings.Default.XC_PercentXS.ToString();
				comboBoxSizeSmall.Enabled = checkBoxSmall.Checked;
				comboBoxSizeXSmall.Text = Settings.Default.XC_PercentXXS.ToString();
				comboBoxSizeXSmall.Enabled = checkBoxXSmall.Checked;
				checkBoxMkHeader.Checked = Settings.Default.XC_MkHeader;
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}
		/// <summary>
		/// If anything throws before Save, the values already assigned stay in memory but are not
		/// persisted.
		/// </summary>
		public override void SaveSettings()
		{
			try {
				Settings.Default.XC_Important = checkBoxImportant.Checked;
				Settings.Default.XC_Question = checkBoxQuestion.Checked;
				Settings.Default.XC_Removed = checkBoxRemoved.Checked;
				Settings.Default.XC_XL = checkBoxLarge.Checked;
				Settings.Default.XC_XXL = checkBoxXLarge.Checked;
				Settings.Default.XC_XS = checkBoxSmall.Checked;
				Settings.Default.XC_XXS = checkBoxXSmall.Checked;
				// The combo boxes accept typed text. Text that is not a number, such as "abc", or
				// is out of range keeps the stored percent, and the other settings are still saved.
				int percent;
				Settings.Default.XC_PercentXL = int.TryParse(comboBoxSizeLarge.Text, out percent) ? percent : Settings.Default.XC_PercentXL;
				Settings.Default.XC_PercentXXL = int.TryParse(comboBoxSizeXLarge.Text, out percent) ? percent : Settings.Default.XC_PercentXXL;
				Settings.Default.XC_PercentXS = int.TryParse(comboBoxSizeSmall.Text, out percent) ? percent : Settings.Default.XC_PercentXS;
				Settings.Default.XC_PercentXXS = int.TryParse(comboBoxSizeXSmall.Text, out percent) ? percent : Settings.Default.XC_PercentXXS;
				Settings.Default.XC_MkHeader = checkBoxMkHeader.Checked;
				Settings.Default.Save();
			} catch (Exception ex) {
				DebugLog.LogException(ex);
			}
		}
		/// <summary>
		/// The four handlers below keep each combo box usable only while its style is on; its text
		/// is saved either way.
		/// </summary>
		private void CheckBoxLarge_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxSizeLarge.Enabled = checkBoxLarge.Checked;
		}
		private void CheckBoxXLarge_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxSizeXLarge.Enabled = checkBoxXLarge.Checked;
		}
		private void CheckBoxSmall_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxSizeSmall.Enabled = checkBoxSmall.Checked;
		}
		private void CheckBoxXSmall_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxSizeXSmall.Enabled = checkBoxXSmall.Checked;
		}
	}
