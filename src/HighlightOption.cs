/*
 * Options page for two code map settings: whether members navigated to from the code map are
 * highlighted in the editor, and the opacity of that highlight's background. The designer code
 * builds a check box, a label and an up-down limited to 1..255. LoadSettings copies the stored
 * values into the controls, and SaveSettings writes them back and saves. The check box and the
 * label are registered as searchable controls, and on Load the label is aligned with the up-down.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SyvoRix.CodeSMART.Features.CodeMap;

#endregion

/// <summary>
/// Code map options page for the highlight the code editor shows on members navigated to from the
/// code map, and the opacity of the highlight background.
/// </summary>
internal sealed class HighlightOption : OptionsPageBase
{
  private IContainer components;
  private CheckBox chkHighlightHistoryInCode;
  private Label lblCodeBackgroundOpacity;
  private NumericUpDown updownCodeBackgroundOpacity;

  public HighlightOption() : base("Highlighting")
  {
    this.InitializeComponent();
    this.GetSearchableControls().AddRange(new List<Control> { this.chkHighlightHistoryInCode, this.lblCodeBackgroundOpacity });
  }

  #region Methods.

  public override void LoadSettings()
  {
    // A failure is only logged. An out-of-range stored opacity leaves the check box already loaded
    // and the up-down at its designer default of 16.
    try
    {
      this.chkHighlightHistoryInCode.Checked = Settings.Default.CM_HighlightHistoryInCode;
      // The stored alpha must lie within the 1..255 range of the up-down control.
      this.updownCodeBackgroundOpacity.Value = Settings.Default.CM_OpacityCodeBackground;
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
      Settings.Default.CM_HighlightHistoryInCode = this.chkHighlightHistoryInCode.Checked;
      // The cast to byte loses nothing because the control's Minimum and Maximum keep Value within
      // 1..255.
      Settings.Default.CM_OpacityCodeBackground = (byte)this.updownCodeBackgroundOpacity.Value;
      Settings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  private void HighlightOption_Load(object sender, EventArgs e)
  {
    AlignRow(this.lblCodeBackgroundOpacity, this.updownCodeBackgroundOpacity);
  }

  /// <summary>
  ///   Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    // InitializeComponent never assigns components, so it stays null and only the base disposal
    // runs.
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }

    base.Dispose(disposing);
  }

  #endregion

  #region Component Designer generated code.

  private void InitializeComponent()
  {
    this.chkHighlightHistoryInCode = new System.Windows.Forms.CheckBox();
    this.lblCodeBackgroundOpacity = new System.Windows.Forms.Label();
    this.updownCodeBackgroundOpacity = new System.Windows.Forms.NumericUpDown();
    ((System.ComponentModel.ISupportInitialize)(this.updownCodeBackgroundOpacity)).BeginInit();
    this.SuspendLayout();
    //
    // chkHighlightHistoryInCode
    //
    this.chkHighlightHistoryInCode.AutoSize = true;
    this.chkHighlightHistoryInCode.Location = new System.Drawing.Point(9, 7);
    this.chkHighlightHistoryInCode.Margin = new System.Windows.Forms.Padding(6);
    this.chkHighlightHistoryInCode.Name = "chkHighlightHistoryInCode";
    this.chkHighlightHistoryInCode.Size = new System.Drawing.Size(760, 29);
    this.chkHighlightHistoryInCode.TabIndex = 0;
    this.chkHighlightHistoryInCode.Text = "Highlight in the code editor the members navigated to from the code map";
    this.chkHighlightHistoryInCode.UseVisualStyleBackColor = true;
    this.Controls.Add(this.chkHighlightHistoryInCode);
    //
    // lblCodeBackgroundOpacity
    //
    this.lblCodeBackgroundOpacity.AutoSize = true;
    this.lblCodeBackgroundOpacity.Location = new System.Drawing.Point(40, 60);
    this.lblCodeBackgroundOpacity.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
    this.lblCodeBackgroundOpacity.Name = "lblCodeBackgroundOpacity";
    this.lblCodeBackgroundOpacity.Size = new System.Drawing.Size(520, 25);
    this.lblCodeBackgroundOpacity.TabIndex = 1;
    this.lblCodeBackgroundOpacity.Text = "Opacity of the highlight background (1-255):";
    this.Controls.Add(this.lblCodeBackgroundOpacity);
    //
    // updownCodeBackgroundOpacity
    //
    this.updownCodeBackgroundOpacity.Location = new System.Drawing.Point(570, 56);
    this.updownCodeBackgroundOpacity.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
    this.updownCodeBackgroundOpacity.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
    this.updownCodeBackgroundOpacity.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
    this.updownCodeBackgroundOpacity.Name = "updownCodeBackgroundOpacity";
    this.updownCodeBackgroundOpacity.Size = new System.Drawing.Size(100, 31);
    this.updownCodeBackgroundOpacity.TabIndex = 2;
    this.updownCodeBackgroundOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.updownCodeBackgroundOpacity.Value = new decimal(new int[] { 16, 0, 0, 0 });
    this.Controls.Add(this.updownCodeBackgroundOpacity);
    this.Load += new System.EventHandler(this.HighlightOption_Load);
    ((System.ComponentModel.ISupportInitialize)(this.updownCodeBackgroundOpacity)).EndInit();
    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Margin = new System.Windows.Forms.Padding(4);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "Highlight";
    this.Size = new System.Drawing.Size(1000, 700);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
