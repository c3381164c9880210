/*
 * Maps the tracking page controls to the CM_ settings. LoadSettings fills the controls and then
 * runs both change handlers by hand so enabled states follow the loaded values; SaveSettings
 * writes every control back and persists them, and both methods log exceptions instead of letting
 * them escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMap;

/// <summary>
/// A custom page in the Options dialog
/// </summary>
internal sealed partial class TrackingOptionsPage : OptionsPageBase
{
  #region Construction

  public TrackingOptionsPage() : base("Tracking")
  {
    InitializeComponent();
    GetSearchableControls().AddRange(new List<Control> {this.chkTrackActiveItem, this.lblInactiveClassOpacity, this.chkScrollToSelected, this.chkTrackEditorViewport}
    );
  }

  #endregion
  #region Methods

  private void Tracking_Load(object sender, EventArgs e)
  {
    AlignRow(this.lblInactiveClassOpacity, this.udInactiveClassOpacity, null);
  }

  public override void LoadSettings()
  {
    try
    {
      this.chkBreadcrumbHighlighting.Checked = Settings.Default.CM_BreadcrumbsHoverHighlighting;
      // The designer sets a minimum of 10 and leaves the default maximum of 100, so a stored value
      // outside that range throws here and the catch skips every setting after it.
      this.udInactiveClassOpacity.Value = Settings.Default.CM_OpacityInactiveClass;
      this.chkTrackActiveItem.Checked = Settings.Default.CM_TrackActiveItem;
      this.ChkTrackActiveItem_CheckedChanged(null, null);
      this.chkScrollToSelected.Checked = Settings.Default.CM_ScrollToSelected;
      this.chkTrackEditorViewport.Checked = Settings.Default.CM_TrackCurrentViewport;
      this.ChkTrackEditorViewport_CheckedChanged(null, null);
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
      Settings.Default.CM_BreadcrumbsHoverHighlighting = this.chkBreadcrumbHighlighting.Checked;
      // Only a real change to CM_TrackActiveItem marks the settings as changed through
      // SetSettingsChanged; the other settings are written on every save without setting that
      // mark.
      if (this.chkTrackActiveItem.Checked != Settings.Default.CM_TrackActiveItem)
      {
        Settings.Default.CM_TrackActiveItem = this.chkTrackActiveItem.Checked;
        SetSettingsChanged(true);
      }
      Settings.Default.CM_TrackCurrentViewport = this.chkTrackEditorViewport.Checked;
      Settings.Default.CM_OpacityInactiveClass = (int) this.udInactiveClassOpacity.Value;
      Settings.Default.CM_ScrollToSelected = this.chkScrollToSelected.Checked;
      Settings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  private void ChkTrackActiveItem_CheckedChanged(object sender, EventArgs e)
  {
    // Only the scroll option follows chkTrackActiveItem; the opacity label and box are disabled on
    // every call.
    this.lblInactiveClassOpacity.Enabled = false;
    this.udInactiveClassOpacity.Enabled = false;
    this.chkScrollToSelected.Enabled = this.chkTrackActiveItem.Checked;
  }

  private void ChkTrackEditorViewport_CheckedChanged(object sender, EventArgs e)
  {
    this.lblTrackEditorViewport.Enabled = this.chkTrackEditorViewport.Checked;
  }

  #endregion
}
