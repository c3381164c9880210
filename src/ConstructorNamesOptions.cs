/*
 * Binds the constructor-name display options to the EVE settings store: bold, italic, a custom
 * color, a size scale and a custom typeface. LoadSettings copies stored values into the controls,
 * and SaveSettings copies them back and saves. The CheckedChanged handlers keep each value control
 * enabled only while its checkbox is ticked. The color lives in the r, g and b fields rather than
 * in a control, so the picker writes those fields and SaveSettings stores them. Stored colors come
 * in a dark and a light set, chosen by IsDarkTheme at both load and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EveSettings = SyvoRix.CodeSMART.Features.EVE.Settings;

internal sealed class ConstructorNamesOptions : OptionsPageBase
{
  #region Fields and properties

  /// <summary>
  /// Working color components: filled from the current theme's stored set in LoadSettings, passed
  /// by reference to PickColor, and written back to the current theme's set in SaveSettings.
  /// </summary>
  private byte r;
  private byte g;
  private byte b;
  private IContainer components;
  private Label lblSizeMethods;
  private Label lblMethodColorClickToChange;
  private Label lblMethodColor;
  private ComboBox cmbMethodFonts;
  private CheckBox chkMethodUserTypeface;
  private CheckBox chkMethodUserSize;
  private CheckBox chkMethodUserColor;
  private CheckBox chkMethodItalic;
  private CheckBox chkMethodBold;
  private TrackBar trkSizeMethods;

  #endregion

  #region Instance methods

  public ConstructorNamesOptions() : base("Constructor Names")
  {
    InitializeComponent();
    // Adds six controls to the base page's searchable list; the trackbar, the font combo and the
    // hint label are left out.
    GetSearchableControls().AddRange(new List<Control>
      {
        chkMethodBold, chkMethodItalic, chkMethodUserColor, lblMethodColor, chkMethodUserSize, chkMethodUserTypeface
      });
  }


  private void ConstructorNamesOptionsLoad(object sender, EventArgs e)
  {
    AlignRow(chkMethodUserColor, lblMethodColor, lblMethodColorClickToChange, null, null);
    AlignRow(chkMethodUserSize, trkSizeMethods, lblSizeMethods, null, null);
    AlignRow(chkMethodUserTypeface, cmbMethodFonts, null, null, null);
    // Lines the sample up with the hint by shifting it up by their height difference; with the
    // designer heights 28 and 25 and the hint at top 100, the sample goes to 97.
    lblMethodColor.Top = lblMethodColorClickToChange.Top - (lblMethodColor.Height - lblMethodColorClickToChange.Height);
  }


  public override void LoadSettings()
  {
    try
    {
      // Load suggestions
      FillFontFaces(cmbMethodFonts);
      chkMethodBold.Checked = EveSettings.Default.EVE_CtrNamesBold;
      chkMethodItalic.Checked = EveSettings.Default.EVE_CtrNamesItalic;
      chkMethodUserColor.Checked = EveSettings.Default.EVE_CtrNamesUserColor;
      // Each component comes from the _DK setting under a dark theme and from the _LT setting
      // otherwise.
      r = IsDarkTheme() ? EveSettings.Default.EVE_CtrNamesForeColorR_DK : EveSettings.Default.EVE_CtrNamesForeColorR_LT;
      g = IsDarkTheme() ? EveSettings.Default.EVE_CtrNamesForeColorG_DK : EveSettings.Default.EVE_CtrNamesForeColorG_LT;
      b = IsDarkTheme() ? EveSettings.Default.EVE_CtrNamesForeColorB_DK : EveSettings.Default.EVE_CtrNamesForeColorB_LT;
      lblMethodColor.ForeColor = Color.FromArgb(r, g, b);
      lblMethodColor.Enabled = chkMethodUserColor.Checked;
      chkMethodUserSize.Checked = EveSettings.Default.EVE_CtrNamesUserSize;
      trkSizeMethods.Value = EveSettings.Default.EVE_CtrNamesSize;
      // Refreshes the percent text directly, because assigning a Value equal to the current one
      // raises no ValueChanged.
      trkSizeEvent(null, null);
      trkSizeMethods.Enabled = lblSizeMethods.Enabled = chkMethodUserSize.Checked;
      var typeFace = EveSettings.Default.EVE_CtrNamesTypeface.ToString();
      // The custom typeface box stays unticked when the stored name is empty, even if the flag is
      // set.
      chkMethodUserTypeface.Checked = EveSettings.Default.EVE_CtrNamesUserTypeface && !String.IsNullOrEmpty(typeFace);
      // Set after FillFontFaces has filled the list, so the text can match one of its items.
      cmbMethodFonts.Text = typeFace;
      cmbMethodFonts.Enabled = chkMethodUserTypeface.Checked;
      // The sample background follows the theme: dark gray 48,48,48 or white.
      lblMethodColor.BackColor = IsDarkTheme() ? Color.FromArgb(255, 48, 48, 48) : Color.FromArgb(255, 255, 255, 255);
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
      EveSettings.Default.EVE_CtrNamesBold = chkMethodBold.Checked;
      EveSettings.Default.EVE_CtrNamesItalic = chkMethodItalic.Checked;
      EveSettings.Default.EVE_CtrNamesUserColor = chkMethodUserColor.Checked;
      // Only the current theme's color set is overwritten; the other theme keeps its stored color.
      if (IsDarkTheme())
      {
        EveSettings.Default.EVE_CtrNamesForeColorR_DK = r;
        EveSettings.Default.EVE_CtrNamesForeColorG_DK = g;
        EveSettings.Default.EVE_CtrNamesForeColorB_DK = b;
      }
      else
      {
        EveSettings.Default.EVE_CtrNamesForeColorR_LT = r;
        EveSettings.Default.EVE_CtrNamesForeColorG_LT = g;
        EveSettings.Default.EVE_CtrNamesForeColorB_LT = b;
      }
      EveSettings.Default.EVE_CtrNamesUserSize = chkMethodUserSize.Checked;
      EveSettings.Default.EVE_CtrNamesSize = trkSizeMethods.Value;
      // The typeface is stored only when the text equals a listed item exactly, case included;
      // otherwise the old name stays, while the flag below is still saved.
      if (cmbMethodFonts.Items.Contains(cmbMethodFonts.Text))
        EveSettings.Default.EVE_CtrNamesTypeface = cmbMethodFonts.Text;
      EveSettings.Default.EVE_CtrNamesUserTypeface = chkMethodUserTypeface.Checked;
      EveSettings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }


  /// <summary>
  /// Handles the CheckedChanged event of the chkMethodUserColor control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
  private void ForeColorChkCheckedChanged(object sender, EventArgs e)
  {
    lblMethodColor.Enabled = chkMethodUserColor.Checked;
  }


  private void SizeChkCheckedChanged(object sender, EventArgs e)
  {
    // One chained assignment enables or disables both the trackbar and its percent label.
    trkSizeMethods.Enabled = lblSizeMethods.Enabled = chkMethodUserSize.Checked;
  }


  private void FaceChkCheckedChanged(object sender, EventArgs e)
  {
    cmbMethodFonts.Enabled = chkMethodUserTypeface.Checked;
  }


  /// <summary>
  /// Handles the Click event of the lblMethodColor control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
  private void ForeColorLabelClicked(object sender, EventArgs e)
  {
    try
    {
      PickColor(ref r, ref g, ref b, sender);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }


  /// <summary>
  /// Handles the ValueChanged event of the trkSizeMethods control.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
  private void trkSizeEvent(object sender, EventArgs e)
  {
    try
    {
      UpdateTrackBarToolTip((TrackBar) sender);
      // Shows the trackbar value, which ranges from 100 to 200, as a percentage; the designer
      // default of 135 reads "135%".
      lblSizeMethods.Text = trkSizeMethods.Value + "%";
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  #endregion

  #region Designer

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    lblSizeMethods = new Label();
    lblMethodColorClickToChange = new Label();
    lblMethodColor = new Label();
    cmbMethodFonts = new ComboBox();
    chkMethodUserTypeface = new CheckBox();
    chkMethodUserSize = new CheckBox();
    chkMethodUserColor = new CheckBox();
    chkMethodItalic = new CheckBox();
    chkMethodBold = new CheckBox();
    trkSizeMethods = new TrackBar();
    ((ISupportInitialize)(trkSizeMethods)).BeginInit();
    SuspendLayout();
    // 
    // lblSizeMethods
    // 
    lblSizeMethods.AutoSize = true;
    lblSizeMethods.Location = new Point(563, 146);
    lblSizeMethods.Margin = new Padding(6, 0, 6, 0);
    lblSizeMethods.Name = "lblSizeMethods";
    lblSizeMethods.Size = new Size(24, 25);
    lblSizeMethods.TabIndex = 9;
    lblSizeMethods.Text = "?";
    // 
    // lblMethodColorClickToChange
    // 
    lblMethodColorClickToChange.AutoSize = true;
    lblMethodColorClickToChange.Location = new Point(390, 100);
    lblMethodColorClickToChange.Margin = new Padding(6, 0, 6, 0);
    lblMethodColorClickToChange.Name = "lblMethodColorClickToChange";
    lblMethodColorClickToChange.Size = new Size(245, 25);
    lblMethodColorClickToChange.TabIndex = 6;
    lblMethodColorClickToChange.Text = "(click sample to change)";
    // 
    // lblMethodColor
    // 
    lblMethodColor.AutoSize = true;
    lblMethodColor.Cursor = Cursors.Hand;
    lblMethodColor.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    lblMethodColor.ForeColor = Color.Red;
    lblMethodColor.Location = new Point(294, 100);
    lblMethodColor.Margin = new Padding(6, 0, 6, 0);
    lblMethodColor.Name = "lblMethodColor";
    lblMethodColor.Size = new Size(90, 28);
    lblMethodColor.TabIndex = 5;
    lblMethodColor.Text = "Sample";
    lblMethodColor.Click += new EventHandler(ForeColorLabelClicked);
    // 
    // cmbMethodFonts
    // 
    cmbMethodFonts.AutoCompleteMode = AutoCompleteMode.Append;
    cmbMethodFonts.AutoCompleteSource = AutoCompleteSource.ListItems;
    cmbMethodFonts.FormattingEnabled = true;
    cmbMethodFonts.Location = new Point(231, 207);
    cmbMethodFonts.Margin = new Padding(6);
    cmbMethodFonts.Name = "cmbMethodFonts";
    cmbMethodFonts.Size = new Size(404, 33);
    cmbMethodFonts.TabIndex = 11;
    // 
    // chkMethodUserTypeface
    // 
    chkMethodUserTypeface.AutoSize = true;
    chkMethodUserTypeface.Location = new Point(9, 211);
    chkMethodUserTypeface.Margin = new Padding(6);
    chkMethodUserTypeface.Name = "chkMethodUserTypeface";
    chkMethodUserTypeface.Size = new Size(212, 29);
    chkMethodUserTypeface.TabIndex = 10;
    chkMethodUserTypeface.Text = "Custom font face:";
    chkMethodUserTypeface.UseVisualStyleBackColor = true;
    chkMethodUserTypeface.CheckedChanged += new EventHandler(FaceChkCheckedChanged);
    // 
    // chkMethodUserSize
    // 
    chkMethodUserSize.AutoSize = true;
    chkMethodUserSize.Location = new Point(9, 145);
    chkMethodUserSize.Margin = new Padding(6);
    chkMethodUserSize.Name = "chkMethodUserSize";
    chkMethodUserSize.Size = new Size(158, 29);
    chkMethodUserSize.TabIndex = 7;
    chkMethodUserSize.Text = "Scale up to:";
    chkMethodUserSize.UseVisualStyleBackColor = true;
    chkMethodUserSize.CheckedChanged += new EventHandler(SizeChkCheckedChanged);
    // 
    // chkMethodUserColor
    // 
    chkMethodUserColor.AutoSize = true;
    chkMethodUserColor.Location = new Point(9, 99);
    chkMethodUserColor.Margin = new Padding(6);
    chkMethodUserColor.Name = "chkMethodUserColor";
    chkMethodUserColor.Size = new Size(286, 29);
    chkMethodUserColor.TabIndex = 4;
    chkMethodUserColor.Text = "Custom foreground color:";
    chkMethodUserColor.UseVisualStyleBackColor = true;
    chkMethodUserColor.CheckedChanged += new EventHandler(ForeColorChkCheckedChanged);
    // 
    // chkMethodItalic
    // 
    chkMethodItalic.AutoSize = true;
    chkMethodItalic.Location = new Point(9, 53);
    chkMethodItalic.Margin = new Padding(6);
    chkMethodItalic.Name = "chkMethodItalic";
    chkMethodItalic.Size = new Size(130, 29);
    chkMethodItalic.TabIndex = 3;
    chkMethodItalic.Text = "Italic font";
    chkMethodItalic.UseVisualStyleBackColor = true;
    // 
    // chkMethodBold
    // 
    chkMethodBold.AutoSize = true;
    chkMethodBold.Location = new Point(9, 7);
    chkMethodBold.Margin = new Padding(6);
    chkMethodBold.Name = "chkMethodBold";
    chkMethodBold.Size = new Size(129, 29);
    chkMethodBold.TabIndex = 2;
    chkMethodBold.Text = "Bold font";
    chkMethodBold.UseVisualStyleBackColor = true;
    // 
    // trkSizeMethods
    // 
    trkSizeMethods.BackColor = SystemColors.Control;
    trkSizeMethods.Location = new Point(134, 141);
    trkSizeMethods.Margin = new Padding(2);
    trkSizeMethods.Maximum = 200;
    trkSizeMethods.Minimum = 100;
    trkSizeMethods.Name = "trkSizeMethods";
    trkSizeMethods.Size = new Size(420, 90);
    trkSizeMethods.SmallChange = 5;
    trkSizeMethods.TabIndex = 8;
    trkSizeMethods.TickFrequency = 10;
    trkSizeMethods.TickStyle = TickStyle.None;
    trkSizeMethods.Value = 135;
    trkSizeMethods.ValueChanged += new EventHandler(trkSizeEvent);
    // 
    // ConstructorNamesOptions
    // 
    AutoScaleDimensions = new SizeF(192F, 192F);
    AutoScaleMode = AutoScaleMode.Dpi;
    Controls.Add(lblSizeMethods);
    Controls.Add(lblMethodColorClickToChange);
    Controls.Add(lblMethodColor);
    Controls.Add(cmbMethodFonts);
    Controls.Add(chkMethodUserTypeface);
    Controls.Add(chkMethodUserSize);
    Controls.Add(chkMethodUserColor);
    Controls.Add(chkMethodItalic);
    Controls.Add(chkMethodBold);
    Controls.Add(trkSizeMethods);
    Margin = new Padding(4);
    MaximumSize = new Size(1000, 700);
    MinimumSize = new Size(1000, 700);
    Name = "CtrDefinitions";
    Size = new Size(1000, 700);
    Load += new EventHandler(ConstructorNamesOptionsLoad);
    ((ISupportInitialize)(trkSizeMethods)).EndInit();
    ResumeLayout(false);
    PerformLayout();
  }

  #endregion
}
