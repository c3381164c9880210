/*
 * Options page with three checkboxes bound to the XComments settings XC_HorzLine1 to XC_HorzLine3:
 * LoadSettings copies the settings into the boxes, and SaveSettings copies them back and persists
 * them. The boxes are registered as searchable controls, and InitializeComponent lays the page out
 * at a fixed 1000 by 700 size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class SeparatorLinesPanel : OptionsPageBase
{
  private System.ComponentModel.IContainer components = null;
  private System.Windows.Forms.CheckBox chkHorzLine3;
  private System.Windows.Forms.CheckBox chkHorzLine2;
  private System.Windows.Forms.CheckBox chkHorzLine1;
  private System.Windows.Forms.Label label1;

  public SeparatorLinesPanel() : base("Separator Lines")
  {
    InitializeComponent();

    // Registration follows InitializeComponent, since the checkbox fields are null until it runs.
    GetSearchableControls().AddRange(new List<Control>() { chkHorzLine1, chkHorzLine2, chkHorzLine3 });
  }

  public override void LoadSettings()
  {
    try
    {
      chkHorzLine1.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine1;
      chkHorzLine2.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine2;
      chkHorzLine3.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine3;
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
      SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine1 = chkHorzLine1.Checked;
      SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine2 = chkHorzLine2.Checked;
      SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_HorzLine3 = chkHorzLine3.Checked;
      // A failure partway through is logged, so some values may be assigned but not saved.
      SyvoRix.CodeSMART.Features.XComments.Settings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  protected override void Dispose(bool disposing)
  {
    // components is disposed only when disposing and it was created.
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region XAML_HASH

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    var resources = new System.ComponentModel.ComponentResourceManager(typeof(SeparatorLinesPanel));
    this.chkHorzLine3 = new System.Windows.Forms.CheckBox();
    this.chkHorzLine2 = new System.Windows.Forms.CheckBox();
    this.chkHorzLine1 = new System.Windows.Forms.CheckBox();
    this.label1 = new System.Windows.Forms.Label();
    this.SuspendLayout();
    // 
    // chkHorzLine3
    // 
    this.chkHorzLine3.AutoSize = true;
    this.chkHorzLine3.Location = new System.Drawing.Point(10, 98);
    this.chkHorzLine3.Margin = new System.Windows.Forms.Padding(6);
    this.chkHorzLine3.Name = "chkHorzLine3";
    this.chkHorzLine3.Size = new System.Drawing.Size(461, 29);
    this.chkHorzLine3.TabIndex = 2;
    this.chkHorzLine3.Text = "Horizontal line 4px (//***R in C#, \'***R in VB)";
    this.chkHorzLine3.UseVisualStyleBackColor = true;
    // 
    // chkHorzLine2
    // 
    this.chkHorzLine2.AutoSize = true;
    this.chkHorzLine2.Location = new System.Drawing.Point(10, 52);
    this.chkHorzLine2.Margin = new System.Windows.Forms.Padding(6);
    this.chkHorzLine2.Name = "chkHorzLine2";
    this.chkHorzLine2.Size = new System.Drawing.Size(485, 29);
    this.chkHorzLine2.TabIndex = 1;
    this.chkHorzLine2.Text = "Horizontal line 2px (//===R in C#, \'===R in VB)";
    this.chkHorzLine2.UseVisualStyleBackColor = true;
    // 
    // chkHorzLine1
    // 
    this.chkHorzLine1.AutoSize = true;
    this.chkHorzLine1.Location = new System.Drawing.Point(10, 6);
    this.chkHorzLine1.Margin = new System.Windows.Forms.Padding(6);
    this.chkHorzLine1.Name = "chkHorzLine1";
    this.chkHorzLine1.Size = new System.Drawing.Size(455, 29);
    this.chkHorzLine1.TabIndex = 0;
    this.chkHorzLine1.Text = "Horizontal line 1px (//---R in C#, \'---R in VB)";
    this.chkHorzLine1.UseVisualStyleBackColor = true;
    // 
    // label1
    // 
    this.label1.Location = new System.Drawing.Point(4, 158);
    this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(974, 106);
    this.label1.TabIndex = 3;
    this.label1.Text = resources.GetString("label1.Text");
    // 
    // SeparatorLinesPanel
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Controls.Add(this.label1);
    this.Controls.Add(this.chkHorzLine3);
    this.Controls.Add(this.chkHorzLine2);
    this.Controls.Add(this.chkHorzLine1);
    this.Margin = new System.Windows.Forms.Padding(4);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "SeparatorLines";
    this.Size = new System.Drawing.Size(1000, 700);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
