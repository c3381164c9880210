/*
 * Options page for end-of-body details. LoadSettings copies four Settings.Default flags and two
 * percentages into checkboxes and trackbars, and SaveSettings writes them back and persists them.
 * The main checkbox enables or disables every dependent control, and each trackbar's label shows
 * its value with a percent sign.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.EVE;

  internal sealed class EobDetailsOptionsPage : OptionsPageBase
	{
	private IContainer components = null;
	private Label lblOpacity;
	private CheckBox chkShowHotspots;
	private CheckBox chkShowDetails;
	private Label lblOpacityValue;
	private TrackBar trkOpacity;
	private Label lblScaleDownFactorValue;
	private TrackBar trkScaleDownFactor;
	private Label lblScaleDownFactor;
	private CheckBox chkShowForRegions;
	private CheckBox chkShowForMembers;

	public EobDetailsOptionsPage()
	  : base("End-Of-Body Details")
	  {
	  InitializeComponent();

	  // Only the four checkboxes and the two row captions are registered for search; the trackbars
	  // and value labels are not.
	  GetSearchableControls().AddRange(new System.Collections.Generic.List<Control>
		{
		chkShowDetails, chkShowForRegions, chkShowForMembers, lblOpacity, lblScaleDownFactor, chkShowHotspots
		});
	  }


	private void OptionsPage_Load(object e, EventArgs args)
	  {
	  // Run on Load so that the caption, trackbar and value label of each row are passed to
	  // AlignRow together.
	  AlignRow(lblOpacity, trkOpacity, lblOpacityValue, null, null);
	  AlignRow(lblScaleDownFactor, trkScaleDownFactor, lblScaleDownFactorValue, null, null);
	  }


	public override void LoadSettings()
	  {
	  try
		{
		chkShowDetails.Checked = Settings.Default.EVE_ShowEobDetails;
		// Called directly because CheckedChanged fires only when the value changes; if the stored
		// flag equals the current state, the dependent controls would otherwise keep their
		// designer state.
		chkShowDetails_CheckedChanged(null, null);
		chkShowForRegions.Checked = Settings.Default.EVE_ShowEobDetails_ForRegions;
		chkShowForMembers.Checked = Settings.Default.EVE_ShowEobDetails_ForMembers;
		chkShowHotspots.Checked = Settings.Default.EVE_ShowHotspots;

		// These ranges replace the designer's range of 10 to 40. A stored value outside 20 to 100
		// makes the Value setter throw, and the exception is logged while the remaining settings
		// stay unloaded.
		trkOpacity.Minimum = 20;
		trkOpacity.Maximum = 100;
		trkOpacity.Value = Settings.Default.EVE_EobOpacity;
		// The direct call keeps the label correct when Value did not change and ValueChanged
		// therefore did not fire.
		trkOpacity_ValueChanged(null, null);

		trkScaleDownFactor.Minimum = 50;
		trkScaleDownFactor.Maximum = 100;
		trkScaleDownFactor.Value = Settings.Default.EVE_EobScaleDownFactor;
		trkScaleDownFactor_ValueChanged(null, null);
		}
	  catch (Exception e)
		{
		DebugLog.LogException(e);
		}
	  }


	public override void SaveSettings()
	  {
	  try
		{
		Settings.Default.EVE_ShowEobDetails = chkShowDetails.Checked;
		Settings.Default.EVE_ShowEobDetails_ForRegions = chkShowForRegions.Checked;
		Settings.Default.EVE_ShowEobDetails_ForMembers = chkShowForMembers.Checked;
		Settings.Default.EVE_ShowHotspots = chkShowHotspots.Checked;
		Settings.Default.EVE_EobOpacity = trkOpacity.Value;
		Settings.Default.EVE_EobScaleDownFactor = trkScaleDownFactor.Value;
		Settings.Default.Save();
		}
	  catch (Exception e)
		{
		DebugLog.LogException(e);
		}
	  }


	/// <summary>
	/// When called directly with a null sender the cast yields null, which UpdateTrackBarToolTip receives;
	/// the label text is read from the field, not the sender.
	/// </summary>
	private void trkOpacity_ValueChanged(object e, EventArgs args)
	  {
	  try
		{
		UpdateTrackBarToolTip((TrackBar)e);
		lblOpacityValue.Text = trkOpacity.Value.ToString() + "%";
		}
	  catch (Exception ex)
		{
		DebugLog.LogException(ex);
		}
	  }


	private void trkScaleDownFactor_ValueChanged(object e, EventArgs args)
	  {
	  try
		{
		UpdateTrackBarToolTip((TrackBar)e);
		lblScaleDownFactorValue.Text = trkScaleDownFactor.Value.ToString() + "%";
		}
	  catch (Exception ex)
		{
		DebugLog.LogException( ex );
		}
	  }


	/// <summary>
	/// The hotspots checkbox and the eight opacity and scale controls all follow the main checkbox,
	/// so unchecking it disables all nine.
	/// </summary>
	private void chkShowDetails_CheckedChanged(object e, EventArgs args)
	  {
	  chkShowHotspots.Enabled = chkShowDetails.Checked;

	  chkShowForRegions.Enabled = chkShowForMembers.Enabled = lblOpacity.Enabled = trkOpacity.Enabled = lblOpacityValue.Enabled
		= lblScaleDownFactor.Enabled = trkScaleDownFactor.Enabled = lblScaleDownFactorValue.Enabled = chkShowDetails.Checked;
	  }


	protected override void Dispose(bool disposing)
	  {
	  if (disposing && components != null)
		{
		components.Dispose();
		}
	  base.Dispose(disposing);
	  }


	private void InitializeComponent()
	  {
	  lblOpacity = new Label();
	  chkShowHotspots = new CheckBox();
	  chkShowDetails = new CheckBox();
	  lblOpacityValue = new Label();
	  trkOpacity = new TrackBar();
	  lblScaleDownFactorValue = new Label();
	  trkScaleDownFactor = new TrackBar();
	  lblScaleDownFactor = new Label();
	  chkShowForRegions = new CheckBox();
	  chkShowForMembers = new CheckBox();
	  ((ISupportInitialize)trkOpacity).BeginInit();
	  ((ISupportInitialize)trkScaleDownFactor).BeginInit();
	  SuspendLayout();
	  //
	  // lblOpacity
	  //
	  lblOpacity.AutoSize = true;
	  lblOpacity.Location = new Point(40, 149);
	  lblOpacity.Margin = new Padding(6, 0, 6, 0);
	  lblOpacity.Name = "lblOpacity";
	  lblOpacity.Size = new Size(91, 25);
	  lblOpacity.TabIndex = 3;
	  lblOpacity.Text = "Opacity:";
	  //
	  // chkShowHotspots
	  //
	  chkShowHotspots.AutoSize = true;
	  chkShowHotspots.Location = new Point(46, 264);
	  chkShowHotspots.Margin = new Padding(6);
	  chkShowHotspots.Name = "chkShowClickableHotspots";
	  chkShowHotspots.Size = new Size(275, 29);
	  chkShowHotspots.TabIndex = 9;
	  chkShowHotspots.Text = "Show clickable hotspots";
	  chkShowHotspots.UseVisualStyleBackColor = true;
	  //
	  // chkShowDetails
	  //
	  chkShowDetails.AutoSize = true;
	  chkShowDetails.Location = new Point(9, 7);
	  chkShowDetails.Margin = new Padding(6);
	  chkShowDetails.Name = "chkShowEndOfBlockDetails";
	  chkShowDetails.Size = new Size(287, 29);
	  chkShowDetails.TabIndex = 0;
	  chkShowDetails.Text = "Show end-of-body details";
	  chkShowDetails.UseVisualStyleBackColor = true;
	  chkShowDetails.CheckedChanged += new EventHandler(chkShowDetails_CheckedChanged);
	  //
	  // lblOpacityValue
	  //
	  lblOpacityValue.AutoSize = true;
	  lblOpacityValue.Location = new Point(564, 144);
	  lblOpacityValue.Margin = new Padding(6, 0, 6, 0);
	  lblOpacityValue.Name = "lblOpacityValue";
	  lblOpacityValue.Size = new Size(24, 25);
	  lblOpacityValue.TabIndex = 5;
	  lblOpacityValue.Text = "?";
	  //
	  // trkOpacity
	  //
	  trkOpacity.BackColor = SystemColors.Control;
	  trkOpacity.Location = new Point(130, 140);
	  trkOpacity.Margin = new Padding(2);
	  trkOpacity.Maximum = 40;
	  trkOpacity.Minimum = 10;
	  trkOpacity.Name = "trkOpacity";
	  trkOpacity.Size = new Size(420, 90);
	  trkOpacity.SmallChange = 5;
	  trkOpacity.TabIndex = 4;
	  trkOpacity.TickFrequency = 10;
	  trkOpacity.TickStyle = TickStyle.None;
	  trkOpacity.Value = 40;
	  trkOpacity.ValueChanged += new EventHandler(trkOpacity_ValueChanged);
	  //
	  // lblScaleDownFactorValue
	  //
	  lblScaleDownFactorValue.AutoSize = true;
	  lblScaleDownFactorValue.Location = new Point(564, 200);
	  lblScaleDownFactorValue.Margin = new Padding(6, 0, 6, 0);
	  lblScaleDownFactorValue.Name = "lblScaleDownFactorValue";
	  lblScaleDownFactorValue.Size = new Size(24, 25);
	  lblScaleDownFactorValue.TabIndex = 8;
	  lblScaleDownFactorValue.Text = "?";
	  //
	  // trkScaleDownFactor
	  //
	  trkScaleDownFactor.BackColor = SystemColors.Control;
	  trkScaleDownFactor.Location = new Point(198, 196);
	  trkScaleDownFactor.Margin = new Padding(2);
	  trkScaleDownFactor.Maximum = 40;
	  trkScaleDownFactor.Minimum = 10;
	  trkScaleDownFactor.Name = "trkScaleDownFactor";
	  trkScaleDownFactor.Size = new Size(352, 90);
	  trkScaleDownFactor.SmallChange = 5;
	  trkScaleDownFactor.TabIndex = 7;
	  trkScaleDownFactor.TickFrequency = 10;
	  trkScaleDownFactor.TickStyle = TickStyle.None;
	  trkScaleDownFactor.Value = 40;
	  trkScaleDownFactor.ValueChanged += new EventHandler(trkScaleDownFactor_ValueChanged);
	  //
	  // lblScaleDownFactor
	  //
	  lblScaleDownFactor.AutoSize = true;
	  lblScaleDownFactor.Location = new Point(40, 205);
	  lblScaleDownFactor.Margin = new Padding(6, 0, 6, 0);
	  lblScaleDownFactor.Name = "lblScaleDownFactor";
	  lblScaleDownFactor.Size = new Size(153, 25);
	  lblScaleDownFactor.TabIndex = 6;
	  lblScaleDownFactor.Text = "Scale down to:";
	  //
	  // chkShowForRegions
	  //
	  chkShowForRegions.AutoSize = true;
	  chkShowForRegions.Location = new Point(46, 50);
	  chkShowForRegions.Margin = new Padding(6);
	  chkShowForRegions.Name = "chkShowForRegions";
	  chkShowForRegions.Size = new Size(276, 29);
	  chkShowForRegions.TabIndex = 1;
	  chkShowForRegions.Text = "Show at region end tags";
	  chkShowForRegions.UseVisualStyleBackColor = true;
	  //
	  // chkShowForMembers
	  //
	  chkShowForMembers.AutoSize = true;
	  chkShowForMembers.Location = new Point(46, 93);
	  chkShowForMembers.Margin = new Padding(6);
	  chkShowForMembers.Name = "chkShowForMembers";
	  chkShowForMembers.Size = new Size(463, 29);
	  chkShowForMembers.TabIndex = 2;
	  chkShowForMembers.Text = "Show at code member/type body end points";
	  chkShowForMembers.UseVisualStyleBackColor = true;
	  //
	  // EobDetails
	  //
	  AutoScaleDimensions = new SizeF(192f, 192f);
	  AutoScaleMode = AutoScaleMode.Dpi;
	  Controls.Add(chkShowHotspots);
	  Controls.Add(chkShowForMembers);
	  Controls.Add(chkShowForRegions);
	  Controls.Add(lblScaleDownFactorValue);
	  Controls.Add(trkScaleDownFactor);
	  Controls.Add(lblScaleDownFactor);
	  Controls.Add(lblOpacityValue);
	  Controls.Add(trkOpacity);
	  Controls.Add(lblOpacity);
	  Controls.Add(chkShowDetails);
	  Margin = new Padding(4);
	  MaximumSize = new Size(1000, 700);
	  MinimumSize = new Size(1000, 700);
	  Name = "EobDetails";
	  Size = new Size(1000, 700);
	  Load += new EventHandler(OptionsPage_Load);
	  ((ISupportInitialize)trkOpacity).EndInit();
	  ((ISupportInitialize)trkScaleDownFactor).EndInit();
	  ResumeLayout(false);
	  PerformLayout();
	  }
	}
