/*
 * Binds one checkbox and two track bars to the SCP_Enabled, SCP_Opacity and SCP_ScaleDownFactor
 * settings. LoadSettings copies the stored values into the controls and then calls each change
 * handler directly, so the percentage labels and enabled states match the loaded values even when
 * assigning Value raises no event. SaveSettings writes the controls back and persists them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.SuperCopyPaste;

internal sealed partial class GeneralOptionsPage : OptionsPageBase
{
  public GeneralOptionsPage() : base("General")
  {
    InitializeComponent();
    GetSearchableControls().AddRange(new List<Control> {this.chkEnableSCP, this.lblOpacity, this.lblScaleDownTo}
    );
  }

  private void General_Load(object sender, EventArgs e)
  {
    AlignRow(this.lblOpacity, this.trkOpacity, this.lblOpacityValue);
    AlignRow(this.lblScaleDownTo, this.trkScaleDownTo, this.lblScaleDownToValue);
  }

  public override void SaveSettings()
  {
    Settings.Default.SCP_Enabled = this.chkEnableSCP.Checked;
    Settings.Default.SCP_Opacity = this.trkOpacity.Value;
    Settings.Default.SCP_ScaleDownFactor = this.trkScaleDownTo.Value;
    Settings.Default.Save();
  }

  public override void LoadSettings()
  {
    this.chkEnableSCP.Checked = Settings.Default.SCP_Enabled;
    // The designer limits both track bars to 50–100, so a stored value outside that range makes
    // the Value setter throw, and LoadSettings has no catch of its own.
    this.trkOpacity.Value = Settings.Default.SCP_Opacity;
    this.Opacity_ValueChanged(null, null);
    this.trkScaleDownTo.Value = Settings.Default.SCP_ScaleDownFactor;
    this.ScaleDownto_ValueChanged(null, null);
    this.ChkEnableSCP_CheckedChanged(null, null);
  }

  private void Opacity_ValueChanged(object sender, EventArgs e)
  {
    try
    {
      UpdateTrackBarToolTip((TrackBar) sender);
      // The value comes from the field rather than from sender, because LoadSettings calls this
      // handler with a null sender; a value of 75 shows as "75%".
      this.lblOpacityValue.Text = this.trkOpacity.Value.ToString() + "%";
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  private void ScaleDownto_ValueChanged(object sender, EventArgs e)
  {
    try
    {
      UpdateTrackBarToolTip((TrackBar) sender);
      this.lblScaleDownToValue.Text = this.trkScaleDownTo.Value.ToString() + "%";
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  private void ChkEnableSCP_CheckedChanged(object sender, EventArgs e)
  {
    try
    {
      this.lblOpacity.Enabled = this.trkOpacity.Enabled = this.lblOpacityValue.Enabled = this.lblScaleDownTo.Enabled = this.trkScaleDownTo.Enabled = this.lblScaleDownToValue.Enabled = this.chkEnableSCP.Checked;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
