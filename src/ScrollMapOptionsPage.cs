/*
 * Options page with a single checkbox bound to CM_AddToScrollMapHistory, which controls whether
 * local history items are added to the Scroll Map. LoadSettings copies the stored flag into the
 * checkbox. SaveSettings writes it back, flags the settings as changed and saves, but only when
 * the checkbox differs from the stored value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMap;

sealed partial class ScrollMapOptionsPage : OptionsPageBase
{
  #region Fields

  IContainer components;

  Label lblScrollMap;

  CheckBox chkScrollMapHistory;

  #endregion

  #region Constructors

  /// <summary>
  /// Constructor.
  /// </summary>
  public ScrollMapOptionsPage() : base("Scroll Map")
  {
    // Set UI components
    InitializeComponent();
    // Only the checkbox is listed in the options search; the description label names no setting.
    GetSearchableControls().AddRange(new List<Control> { chkScrollMapHistory });
  }

  #endregion

  #region Methods

  // Initialize tab settings
  public override void LoadSettings()
  {
    try
    {
      // Set UI controls
      chkScrollMapHistory.Checked = Settings.Default.CM_AddToScrollMapHistory;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  // Save and apply tab settings
  public override void SaveSettings()
  {
    // When the checkbox equals the stored value, nothing is written and SetSettingsChanged is not
    // called, so saving an untouched page raises no change.
    try
    {
      // Save labels setting
      if (chkScrollMapHistory.Checked != Settings.Default.CM_AddToScrollMapHistory)
      {
        // Save
        Settings.Default.CM_AddToScrollMapHistory = chkScrollMapHistory.Checked;

        // Refresh settings
        SetSettingsChanged(true);

        // Save settings
        Settings.Default.Save();
      }
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  // Dispose of disposable objects and dependents when form is closing
  protected override void Dispose(bool isDesposable)
  {
    if (isDesposable && components != null)
      components.Dispose();
    base.Dispose(isDesposable);
  }

  private void InitializeComponent()
  {
            this.lblScrollMap = new System.Windows.Forms.Label();
            this.chkScrollMapHistory = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblScrollMap
            // 
            this.lblScrollMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScrollMap.Location = new System.Drawing.Point(5, 7);
            this.lblScrollMap.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblScrollMap.Name = "lblTheScroll";
            this.lblScrollMap.Size = new System.Drawing.Size(981, 76);
            this.lblScrollMap.TabIndex = 0;
            this.lblScrollMap.Text = "The Scroll Map is a vertical bar added to the left of the code editor vertical sc" +
    "roll bar. This bar can be used to accelerate code navigation.";
            // 
            // chkScrollMapHistory
            // 
            this.chkScrollMapHistory.AutoSize = true;
            this.chkScrollMapHistory.Location = new System.Drawing.Point(8, 88);
            this.chkScrollMapHistory.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.chkScrollMapHistory.Name = "chkScrollMapHistory";
            this.chkScrollMapHistory.Size = new System.Drawing.Size(428, 29);
            this.chkScrollMapHistory.TabIndex = 1;
            this.chkScrollMapHistory.Text = "Add local history items to the Scroll Map";
            this.chkScrollMapHistory.UseVisualStyleBackColor = true;
            // 
            // ScrollMapOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblScrollMap);
            this.Controls.Add(this.chkScrollMapHistory);
            this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "ScrollMap";
            this.Size = new System.Drawing.Size(1000, 700);
            this.ResumeLayout(false);
            this.PerformLayout();

  }

  #endregion
}
