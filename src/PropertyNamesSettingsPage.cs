/*
 * Edits how property names are displayed through EVE's default settings: bold, italic, a custom
 * foreground color, a scale from 100 to 200 percent, a custom font face and skipping single-line
 * properties. The color lives in three byte fields. LoadSettings reads them from the dark or light
 * theme set depending on IsDarkTheme, the sample label's click handler hands them to PickColor by
 * reference, and SaveSettings writes them back to the current theme's set. Checkbox handlers
 * enable each custom value's controls only while its box is checked, and LoadSettings sets those
 * enabled states itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Features = SyvoRix.CodeSMART.Features;

internal sealed class PropertyNamesSettingsPage : OptionsPageBase
{
    /// <summary>
    /// Current color components of the sample; they are the only copy of the edited color until
    /// SaveSettings stores them.
    /// </summary>
    private byte MethodR;
    private byte MethodG;
    private byte MethodB;

    private System.ComponentModel.IContainer components = null;
    private Label lblSizeMethods;
    private Label lblMethodColorClickToChange;
    private Label lblMethodColor;
    private ComboBox cmbMethodFonts;
    private CheckBox chkMethodUserTypeface;
    private CheckBox chkSkipSingleLineProps;
    private CheckBox chkMethodUserSize;
    private CheckBox chkMethodUserColor;
    private CheckBox chkMethodItalic;
    private CheckBox chkMethodBold;
    private TrackBar trkSizeMethods;

    public PropertyNamesSettingsPage() : base("Property Names")
    {
        InitializeComponent();

        GetSearchableControls().AddRange(
            new List<Control> { this.chkMethodBold, this.chkMethodItalic, this.chkMethodUserColor, this.lblMethodColor, this.chkMethodUserSize, this.chkMethodUserTypeface, this.chkSkipSingleLineProps });
    }

    #region FORM EVENTS
    private void OptionsPropNames_Load(object sender, EventArgs e)
    {
        AlignRow(chkMethodUserColor, lblMethodColor, lblMethodColorClickToChange);
        AlignRow(chkMethodUserSize, trkSizeMethods, lblSizeMethods);
        AlignRow(chkMethodUserTypeface, cmbMethodFonts);
        // Lines up the bottoms of the sample and its hint: with heights 28 and 25, the sample's
        // Top ends 3 pixels above the hint's Top.
        lblMethodColor.Top = lblMethodColorClickToChange.Top - (lblMethodColor.Height - lblMethodColorClickToChange.Height);
    }
    #endregion

    #region EVENT HELPER METHODS
    private void chkMethodUserColor_CheckedChanged(object sender, EventArgs e)
    {
        lblMethodColor.Enabled = chkMethodUserColor.Checked;
    }

    private void chkMethodUserSize_CheckedChanged(object sender, EventArgs e)
    {
        trkSizeMethods.Enabled = lblSizeMethods.Enabled = chkMethodUserSize.Checked;
    }

    private void chkMethodUserTypeface_CheckedChanged(object sender, EventArgs e)
    {
        cmbMethodFonts.Enabled = chkMethodUserTypeface.Checked;
    }

    private void lblMethodColor_Click(object sender, EventArgs e)
    {
        try
        {
            // The fields go by reference, so whatever PickColor writes through them is what
            // SaveSettings later stores.
            PickColor(ref MethodR, ref MethodG, ref MethodB, sender);
        }
        catch (Exception pickcEx)
        {
            DebugLog.LogException(pickcEx);
        }
    }

    private void trkSizeMethods_Scroll(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);
            // Shows the scale as a percentage; a value of 135 reads 135%.
            lblSizeMethods.Text = trkSizeMethods.Value.ToString() + "%";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }
    #endregion



    #region PAGE TEMPLATE OVERRIDES
    public override void LoadSettings()
    {
        try
        {
            // The list is filled before the stored face is shown, so SaveSettings can later check
            // the text against it.
            FillFontFaces(cmbMethodFonts);

            chkMethodBold.Checked = Features.EVE.Settings.Default.EVE_PropNamesBold;
            chkMethodItalic.Checked = Features.EVE.Settings.Default.EVE_PropNamesItalic;
            chkMethodUserColor.Checked = Features.EVE.Settings.Default.EVE_PropNamesUserColor;

            // Each component comes from either the dark-theme or the light-theme setting, matching
            // the set SaveSettings writes to.
            MethodR = IsDarkTheme() ? Features.EVE.Settings.Default.EVE_PropNamesForeColorR_DK : Features.EVE.Settings.Default.EVE_PropNamesForeColorR_LT;
            MethodG = IsDarkTheme() ? Features.EVE.Settings.Default.EVE_PropNamesForeColorG_DK : Features.EVE.Settings.Default.EVE_PropNamesForeColorG_LT;
            MethodB = IsDarkTheme() ? Features.EVE.Settings.Default.EVE_PropNamesForeColorB_DK : Features.EVE.Settings.Default.EVE_PropNamesForeColorB_LT;
            lblMethodColor.ForeColor = Color.FromArgb(MethodR, MethodG, MethodB);
            lblMethodColor.Enabled = chkMethodUserColor.Checked;

            chkMethodUserSize.Checked = Features.EVE.Settings.Default.EVE_PropNamesUserSize;
            // TrackBar rejects values outside 100 to 200 with an exception; the catch then logs
            // it, and every later line of the load is skipped.
            trkSizeMethods.Value = Features.EVE.Settings.Default.EVE_PropNamesSize;

            // ValueChanged fires only when the value really changes, so the handler is called
            // directly to refresh the percent label when the stored size equals the current one.
            trkSizeMethods_Scroll(null, null);

            trkSizeMethods.Enabled = lblSizeMethods.Enabled = chkMethodUserSize.Checked;

            object methodFaceObj = Features.EVE.Settings.Default.EVE_PropNamesTypeface;
            string fontFaceStr = methodFaceObj.ToString();
            // The custom face counts as on only if the flag is set and a face name is stored; an
            // empty name leaves the box unchecked.
            chkMethodUserTypeface.Checked = Features.EVE.Settings.Default.EVE_PropNamesUserTypeface && fontFaceStr.Length > 0;
            cmbMethodFonts.Text = fontFaceStr;
            cmbMethodFonts.Enabled = chkMethodUserTypeface.Checked;

            chkSkipSingleLineProps.Checked = Features.EVE.Settings.Default.EVE_SkipSingleLineProperties;


            // SetBackgroundColorToThemeColor
            lblMethodColor.BackColor = IsDarkTheme() ? Color.FromArgb(255, 48, 48, 48) : Color.FromArgb(255, 255, 255, 255);
        }
        catch (Exception levEx)
        {
            DebugLog.LogException(levEx);
        }
    }

    public override void SaveSettings()
    {
        try
        {
            Features.EVE.Settings.Default.EVE_PropNamesBold = chkMethodBold.Checked;
            Features.EVE.Settings.Default.EVE_PropNamesItalic = chkMethodItalic.Checked;
            Features.EVE.Settings.Default.EVE_PropNamesUserColor = chkMethodUserColor.Checked;
            if (IsDarkTheme())
            {
                Features.EVE.Settings.Default.EVE_PropNamesForeColorR_DK = MethodR;
                Features.EVE.Settings.Default.EVE_PropNamesForeColorG_DK = MethodG;
                Features.EVE.Settings.Default.EVE_PropNamesForeColorB_DK = MethodB;
            }
            else
            {
                Features.EVE.Settings.Default.EVE_PropNamesForeColorR_LT = MethodR;
                Features.EVE.Settings.Default.EVE_PropNamesForeColorG_LT = MethodG;
                Features.EVE.Settings.Default.EVE_PropNamesForeColorB_LT = MethodB;
            }
            Features.EVE.Settings.Default.EVE_PropNamesUserSize = chkMethodUserSize.Checked;
            Features.EVE.Settings.Default.EVE_PropNamesSize = trkSizeMethods.Value;

            // A face is stored only if it exactly matches a listed font; anything else typed in
            // keeps the previously stored face, while the enable flag below is saved either way.
            if (cmbMethodFonts.Items.Contains(cmbMethodFonts.Text))
            {
                Features.EVE.Settings.Default.EVE_PropNamesTypeface = cmbMethodFonts.Text;
            }

            Features.EVE.Settings.Default.EVE_PropNamesUserTypeface = chkMethodUserTypeface.Checked;

            // Only a change to skipping single-line properties marks the settings as changed.
            if (Features.EVE.Settings.Default.EVE_SkipSingleLineProperties != chkSkipSingleLineProps.Checked)
            {
                Features.EVE.Settings.Default.EVE_SkipSingleLineProperties = chkSkipSingleLineProps.Checked;
                SetSettingsChanged(true);
            }

            Features.EVE.Settings.Default.Save();
        }
        catch (Exception saveEx)
        {
            DebugLog.LogException(saveEx);
        }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblSizeMethods = new System.Windows.Forms.Label();
        this.lblMethodColorClickToChange = new System.Windows.Forms.Label();
        this.lblMethodColor = new System.Windows.Forms.Label();
        this.cmbMethodFonts = new System.Windows.Forms.ComboBox();
        this.chkMethodUserTypeface = new System.Windows.Forms.CheckBox();
        this.chkSkipSingleLineProps = new System.Windows.Forms.CheckBox();
        this.chkMethodUserSize = new System.Windows.Forms.CheckBox();
        this.chkMethodUserColor = new System.Windows.Forms.CheckBox();
        this.chkMethodItalic = new System.Windows.Forms.CheckBox();
        this.chkMethodBold = new System.Windows.Forms.CheckBox();
        this.trkSizeMethods = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.trkSizeMethods)).BeginInit();
        this.SuspendLayout();
        // 
        // lblSizeMethods
        // 
        this.lblSizeMethods.AutoSize = true;
        this.lblSizeMethods.Location = new System.Drawing.Point(563, 146);
        this.lblSizeMethods.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblSizeMethods.Name = "lblSizeMethods";
        this.lblSizeMethods.Size = new System.Drawing.Size(24, 25);
        this.lblSizeMethods.TabIndex = 9;
        this.lblSizeMethods.Text = "?";
        // 
        // lblMethodColorClickToChange
        // 
        this.lblMethodColorClickToChange.AutoSize = true;
        this.lblMethodColorClickToChange.Location = new System.Drawing.Point(390, 100);
        this.lblMethodColorClickToChange.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblMethodColorClickToChange.Name = "lblMethodColorClickToChange";
        this.lblMethodColorClickToChange.Size = new System.Drawing.Size(245, 25);
        this.lblMethodColorClickToChange.TabIndex = 6;
        this.lblMethodColorClickToChange.Text = "(click sample to change)";
        // 
        // lblMethodColor
        // 
        this.lblMethodColor.AutoSize = true;
        this.lblMethodColor.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lblMethodColor.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold);
        this.lblMethodColor.ForeColor = System.Drawing.Color.Red;
        this.lblMethodColor.Location = new System.Drawing.Point(294, 100);
        this.lblMethodColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblMethodColor.Name = "lblMethodColor";
        this.lblMethodColor.Size = new System.Drawing.Size(90, 28);
        this.lblMethodColor.TabIndex = 5;
        this.lblMethodColor.Text = "Sample";
        this.lblMethodColor.Click += new System.EventHandler(this.lblMethodColor_Click);
        // 
        // cmbMethodFonts
        // 
        this.cmbMethodFonts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.cmbMethodFonts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmbMethodFonts.FormattingEnabled = true;
        this.cmbMethodFonts.Location = new System.Drawing.Point(231, 207);
        this.cmbMethodFonts.Margin = new System.Windows.Forms.Padding(6);
        this.cmbMethodFonts.Name = "cmbMethodFonts";
        this.cmbMethodFonts.Size = new System.Drawing.Size(404, 33);
        this.cmbMethodFonts.TabIndex = 11;
        // 
        // chkMethodUserTypeface
        // 
        this.chkMethodUserTypeface.AutoSize = true;
        this.chkMethodUserTypeface.Location = new System.Drawing.Point(9, 211);
        this.chkMethodUserTypeface.Margin = new System.Windows.Forms.Padding(6);
        this.chkMethodUserTypeface.Name = "chkMethodUserTypeface";
        this.chkMethodUserTypeface.Size = new System.Drawing.Size(212, 29);
        this.chkMethodUserTypeface.TabIndex = 10;
        this.chkMethodUserTypeface.Text = "Custom font face:";
        this.chkMethodUserTypeface.UseVisualStyleBackColor = true;
        this.chkMethodUserTypeface.CheckedChanged += new System.EventHandler(this.chkMethodUserTypeface_CheckedChanged);
        // 
        // chkSkipSingleLineProps
        // 
        this.chkSkipSingleLineProps.AutoSize = true;
        this.chkSkipSingleLineProps.Location = new System.Drawing.Point(9, 277);
        this.chkSkipSingleLineProps.Margin = new System.Windows.Forms.Padding(6);
        this.chkSkipSingleLineProps.Name = "chkSkipSingleLineProps";
        this.chkSkipSingleLineProps.Size = new System.Drawing.Size(292, 29);
        this.chkSkipSingleLineProps.TabIndex = 12;
        this.chkSkipSingleLineProps.Text = "Skip single-line properties";
        this.chkSkipSingleLineProps.UseVisualStyleBackColor = true;
        // 
        // chkMethodUserSize
        // 
        this.chkMethodUserSize.AutoSize = true;
        this.chkMethodUserSize.Location = new System.Drawing.Point(9, 145);
        this.chkMethodUserSize.Margin = new System.Windows.Forms.Padding(6);
        this.chkMethodUserSize.Name = "chkMethodUserSize";
        this.chkMethodUserSize.Size = new System.Drawing.Size(158, 29);
        this.chkMethodUserSize.TabIndex = 7;
        this.chkMethodUserSize.Text = "Scale up to:";
        this.chkMethodUserSize.UseVisualStyleBackColor = true;
        this.chkMethodUserSize.CheckedChanged += new System.EventHandler(this.chkMethodUserSize_CheckedChanged);
        // 
        // chkMethodUserColor
        // 
        this.chkMethodUserColor.AutoSize = true;
        this.chkMethodUserColor.Location = new System.Drawing.Point(9, 99);
        this.chkMethodUserColor.Margin = new System.Windows.Forms.Padding(6);
        this.chkMethodUserColor.Name = "chkMethodUserColor";
        this.chkMethodUserColor.Size = new System.Drawing.Size(286, 29);
        this.chkMethodUserColor.TabIndex = 4;
        this.chkMethodUserColor.Text = "Custom foreground color:";
        this.chkMethodUserColor.UseVisualStyleBackColor = true;
        this.chkMethodUserColor.CheckedChanged += new System.EventHandler(this.chkMethodUserColor_CheckedChanged);
        // 
        // chkMethodItalic
        // 
        this.chkMethodItalic.AutoSize = true;
        this.chkMethodItalic.Location = new System.Drawing.Point(9, 53);
        this.chkMethodItalic.Margin = new System.Windows.Forms.Padding(6);
        this.chkMethodItalic.Name = "chkMethodItalic";
        this.chkMethodItalic.Size = new System.Drawing.Size(130, 29);
        this.chkMethodItalic.TabIndex = 3;
        this.chkMethodItalic.Text = "Italic font";
        this.chkMethodItalic.UseVisualStyleBackColor = true;
        // 
        // chkMethodBold
        // 
        this.chkMethodBold.AutoSize = true;
        this.chkMethodBold.Location = new System.Drawing.Point(9, 7);
        this.chkMethodBold.Margin = new System.Windows.Forms.Padding(6);
        this.chkMethodBold.Name = "chkMethodBold";
        this.chkMethodBold.Size = new System.Drawing.Size(129, 29);
        this.chkMethodBold.TabIndex = 2;
        this.chkMethodBold.Text = "Bold font";
        this.chkMethodBold.UseVisualStyleBackColor = true;
        // 
        // trkSizeMethods
        // 
        this.trkSizeMethods.BackColor = System.Drawing.SystemColors.Control;
        this.trkSizeMethods.Location = new System.Drawing.Point(134, 141);
        this.trkSizeMethods.Margin = new System.Windows.Forms.Padding(2);
        this.trkSizeMethods.Maximum = 200;
        this.trkSizeMethods.Minimum = 100;
        this.trkSizeMethods.Name = "trkSizeMethods";
        this.trkSizeMethods.Size = new System.Drawing.Size(420, 90);
        this.trkSizeMethods.SmallChange = 5;
        this.trkSizeMethods.TabIndex = 8;
        this.trkSizeMethods.TickFrequency = 10;
        this.trkSizeMethods.TickStyle = System.Windows.Forms.TickStyle.None;
        this.trkSizeMethods.Value = 135;
        this.trkSizeMethods.ValueChanged += new System.EventHandler(this.trkSizeMethods_Scroll);
        // 
        // PropertyNamesSettingsPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblSizeMethods);
        this.Controls.Add(this.lblMethodColorClickToChange);
        this.Controls.Add(this.lblMethodColor);
        this.Controls.Add(this.cmbMethodFonts);
        this.Controls.Add(this.chkMethodUserTypeface);
        this.Controls.Add(this.chkSkipSingleLineProps);
        this.Controls.Add(this.chkMethodUserSize);
        this.Controls.Add(this.chkMethodUserColor);
        this.Controls.Add(this.chkMethodItalic);
        this.Controls.Add(this.chkMethodBold);
        this.Controls.Add(this.trkSizeMethods);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "PropDefinitions";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OptionsPropNames_Load);
        ((System.ComponentModel.ISupportInitialize)(this.trkSizeMethods)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
