/*
 * Options page with one check box bound to the user-scoped Troubleshooting_PersistenceOff setting.
 * LoadSettings copies the setting into the box, and SaveSettings copies it back and saves. An
 * exception in either is logged rather than thrown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CodeSmartSettings = SyvoRix.CodeSMART.Settings;

#endregion

/// <summary>
/// About page for troubleshooting switches: turning off the per-project persistence database.
/// </summary>
internal sealed class TroubleshootingOptionsControl : OptionsPageBase
{
  private IContainer components;
  private CheckBox chkPersistenceOff;

  public TroubleshootingOptionsControl() : base("Troubleshooting")
  {
    this.InitializeComponent();
    // Runs after InitializeComponent, because the check box field is null until that call creates
    // it.
    this.GetSearchableControls().AddRange(new List<Control> { this.chkPersistenceOff });
  }

  #region Methods.

  public override void LoadSettings()
  {
    try
    {
      this.chkPersistenceOff.Checked = CodeSmartSettings.Default.Troubleshooting_PersistenceOff;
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
      CodeSmartSettings.Default.Troubleshooting_PersistenceOff = this.chkPersistenceOff.Checked;
      // Without Save the changed value stays in memory only and is lost when the process ends.
      CodeSmartSettings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  ///   Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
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
    this.chkPersistenceOff = new System.Windows.Forms.CheckBox();
    this.SuspendLayout();
    //
    // chkPersistenceOff
    //
    this.chkPersistenceOff.AutoSize = true;
    this.chkPersistenceOff.Location = new System.Drawing.Point(9, 7);
    this.chkPersistenceOff.Margin = new System.Windows.Forms.Padding(6);
    this.chkPersistenceOff.Name = "chkPersistenceOff";
    this.chkPersistenceOff.Size = new System.Drawing.Size(900, 29);
    this.chkPersistenceOff.TabIndex = 0;
    this.chkPersistenceOff.Text = "Turn off the per-project database kept beside each project (.csdat)";
    this.chkPersistenceOff.UseVisualStyleBackColor = true;
    this.Controls.Add(this.chkPersistenceOff);

    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Margin = new System.Windows.Forms.Padding(4);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "Troubleshooting";
    this.Size = new System.Drawing.Size(1000, 700);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
