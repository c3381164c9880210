/*
 * Options page for how region names are drawn: bold, italic, a custom color, a scale percentage
 * and a custom font face. LoadSettings fills the font list and copies the settings into the
 * controls, taking the color triple for the dark or the light theme. SaveSettings writes the
 * controls back and persists them with Save. Between load and save the chosen color lives in three
 * byte fields, which change when the sample is clicked. Each custom checkbox enables its dependent
 * controls through its CheckedChanged handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.EVE;

sealed class RegionNamesSettingsPage
   : OptionsPageBase {
    #region Members

    /// <summary>
    /// Red, green and blue of the custom color for the theme active at load time; SaveSettings
    /// writes them to the dark or light keys according to IsDarkTheme at save time.
    /// </summary>
    byte _fgc_r;
    byte _fgc_g;
    byte _fgc_b;

    IContainer components;
    Label lblSizeRegions;
    Label lblRegionColorClickToChange;
    Label lblRegionColor;
    CheckBox chkRegionUserSize;
    CheckBox chkRegionUserColor;
    CheckBox chkRegionItalic;
    CheckBox chkRegionBold;
    ComboBox cmbRegionFonts;
    CheckBox chkRegionUserTypeface;
    TrackBar trkSizeRegions;

    #endregion

    #region Construction

    public RegionNamesSettingsPage() : base("Region Names") {
        InitializeComponent();
        GetSearchableControls().AddRange(
           new List<Control> {
               chkRegionBold,
               chkRegionItalic,
               chkRegionUserColor,
               lblRegionColor,
               chkRegionUserSize,
               chkRegionUserTypeface
           }
       );
    }

    #endregion

    #region Methods

    void LateInit(
       object sender,
       EventArgs e
   ) {
        AlignRow(chkRegionUserColor, lblRegionColor, lblRegionColorClickToChange, null, null);
        AlignRow(chkRegionUserSize, trkSizeRegions, lblSizeRegions, null, null);
        AlignRow(chkRegionUserTypeface, cmbRegionFonts, null, null, null);
        // Lines up the bottom edges of the two labels: with the designer heights of 28 and 25, the
        // sample sits 3 pixels above the hint's top.
        lblRegionColor.Top = lblRegionColorClickToChange.Top - (lblRegionColor.Height - lblRegionColorClickToChange.Height);
    }


    /// <summary>
    ///     Configure UI controls
    /// </summary>
    public override void LoadSettings() {
        try {
            // Fills the font list before the stored face is assigned to Text.
            FillFontFaces(cmbRegionFonts);
            chkRegionBold.Checked = Settings.Default.EVE_RegionNamesBold;
            chkRegionItalic.Checked = Settings.Default.EVE_RegionNamesItalic;

            chkRegionUserColor.Checked = Settings.Default.EVE_RegionNamesUserColor;
            _fgc_r
               = IsDarkTheme()
                   ? Settings.Default.EVE_RegionNamesForeColorR_DK
                   : Settings.Default.EVE_RegionNamesForeColorR_LT;
            _fgc_g
               = IsDarkTheme()
                   ? Settings.Default.EVE_RegionNamesForeColorG_DK
                   : Settings.Default.EVE_RegionNamesForeColorG_LT;
            _fgc_b
               = IsDarkTheme()
                   ? Settings.Default.EVE_RegionNamesForeColorB_DK
                   : Settings.Default.EVE_RegionNamesForeColorB_LT;
            lblRegionColor.ForeColor = Color.FromArgb(_fgc_r, _fgc_g, _fgc_b);
            lblRegionColor.Enabled = chkRegionUserColor.Checked;

            chkRegionUserSize.Checked = Settings.Default.EVE_RegionNamesUserSize;
            // Value must lie within the track bar's range of 100 to 200; otherwise the assignment
            // throws and the catch below skips the remaining loads.
            trkSizeRegions.Value = Settings.Default.EVE_RegionNamesSize;
            // Called directly because ValueChanged fires only when the value changes; this makes
            // the label show the loaded value, so 150 appears as "150%".
            OnSizeChanged(null, null);
            trkSizeRegions.Enabled = lblSizeRegions.Enabled = chkRegionUserSize.Checked;
            string sFont = Settings.Default.EVE_RegionNamesTypeface.ToString();
            // The custom face checkbox is checked only when the flag is set and a face name is
            // also stored.
            chkRegionUserTypeface.Checked = Settings.Default.EVE_RegionNamesUserTypeface && sFont.Length > 0;
            cmbRegionFonts.Text = sFont;
            cmbRegionFonts.Enabled = chkRegionUserTypeface.Checked;
            // The sample's background follows the theme, dark gray or white, so the chosen
            // foreground color is previewed against it.
            lblRegionColor.BackColor = IsDarkTheme()
               ? Color.FromArgb(255, 48, 48, 48)
               : Color.FromArgb(255, 255, 255, 255);
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    ///     Write UI back to settings
    /// </summary>
    public override void SaveSettings() {
        try {
            Settings.Default.EVE_RegionNamesBold = chkRegionBold.Checked;
            Settings.Default.EVE_RegionNamesItalic = chkRegionItalic.Checked;
            Settings.Default.EVE_RegionNamesUserColor = chkRegionUserColor.Checked;
            if (IsDarkTheme()) {
                Settings.Default.EVE_RegionNamesForeColorR_DK = _fgc_r;
                Settings.Default.EVE_RegionNamesForeColorG_DK = _fgc_g;
                Settings.Default.EVE_RegionNamesForeColorB_DK = _fgc_b;
            }
            else {
                Settings.Default.EVE_RegionNamesForeColorR_LT = _fgc_r;
                Settings.Default.EVE_RegionNamesForeColorG_LT = _fgc_g;
                Settings.Default.EVE_RegionNamesForeColorB_LT = _fgc_b;
            }
            Settings.Default.EVE_RegionNamesUserSize = chkRegionUserSize.Checked;
            Settings.Default.EVE_RegionNamesSize = trkSizeRegions.Value;
            // A typed face is stored only when it matches an item in the font list; otherwise the
            // previous face is kept, while the checkbox state is still saved.
            if (cmbRegionFonts.Items.Contains(cmbRegionFonts.Text))
                Settings.Default.EVE_RegionNamesTypeface = cmbRegionFonts.Text;
            Settings.Default.EVE_RegionNamesUserTypeface = chkRegionUserTypeface.Checked;
            Settings.Default.Save();
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    void OnUserColorChanged(
       object sender,
       EventArgs e
   ) {
        lblRegionColor.Enabled = chkRegionUserColor.Checked;
    }

    void OnUserSizeChanged(
        object sender,
        EventArgs e
    ) {
        trkSizeRegions.Enabled = lblSizeRegions.Enabled = chkRegionUserSize.Checked;
    }

    void OnUserTypefaceChanged(
        object sender,
        EventArgs e
    ) {
        cmbRegionFonts.Enabled = chkRegionUserTypeface.Checked;
    }

    void OnColorSampleClick(
        object sender,
        EventArgs e
    ) {
        try {
            // PickColor receives the fields by reference, so a picked color replaces the triple
            // that SaveSettings will store.
            PickColor(ref _fgc_r, ref _fgc_g, ref _fgc_b, sender);
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    void OnSizeChanged(
        object sender,
        EventArgs e
    ) {
        try {
            UpdateTrackBarToolTip((TrackBar) sender);
            // Shows the current value as a percentage, so 135 appears as "135%".
            lblSizeRegions.Text = trkSizeRegions.Value + "%";
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region Designer

    protected override void Dispose(
       bool disposing
   ) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The track bar is set up between BeginInit and EndInit, and its designer value of 135 lies
    /// within its 100 to 200 range.
    /// </summary>
    void InitializeComponent() {
        lblSizeRegions = new Label();
        lblRegionColorClickToChange = new Label();
        lblRegionColor = new Label();
        chkRegionUserSize = new CheckBox();
        chkRegionUserColor = new CheckBox();
        chkRegionItalic = new CheckBox();
        chkRegionBold = new CheckBox();
        cmbRegionFonts = new ComboBox();
        chkRegionUserTypeface = new CheckBox();
        trkSizeRegions = new TrackBar();
        ((ISupportInitialize) trkSizeRegions).BeginInit();
        SuspendLayout();
        //
        // lblSizeRegions
        //
        lblSizeRegions.AutoSize = true;
        lblSizeRegions.Location = new Point(561, 146);
        lblSizeRegions.Margin = new Padding(6, 0, 6, 0);
        lblSizeRegions.Name = "lblSizeRegions";
        lblSizeRegions.Size = new Size(24, 25);
        lblSizeRegions.TabIndex = 8;
        lblSizeRegions.Text = "?";
        //
        // lblRegionColorClickToChange
        //
        lblRegionColorClickToChange.AutoSize = true;
        lblRegionColorClickToChange.Location = new Point(401, 100);
        lblRegionColorClickToChange.Margin = new Padding(6, 0, 6, 0);
        lblRegionColorClickToChange.Name = "lblRegionColorClickToChange";
        lblRegionColorClickToChange.Size = new Size(245, 25);
        lblRegionColorClickToChange.TabIndex = 5;
        lblRegionColorClickToChange.Text = "(click sample to change)";
        //
        // lblRegionColor
        //
        lblRegionColor.AutoSize = true;
        lblRegionColor.Cursor = Cursors.Hand;
        lblRegionColor.Font = new Font("Consolas", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblRegionColor.ForeColor = Color.Red;
        lblRegionColor.Location = new Point(305, 100);
        lblRegionColor.Margin = new Padding(6, 0, 6, 0);
        lblRegionColor.Name = "lblRegionColor";
        lblRegionColor.Size = new Size(90, 28);
        lblRegionColor.TabIndex = 4;
        lblRegionColor.Text = "Sample";
        lblRegionColor.Click += OnColorSampleClick;
        //
        // chkRegionUserSize
        //
        chkRegionUserSize.AutoSize = true;
        chkRegionUserSize.Location = new Point(9, 145);
        chkRegionUserSize.Margin = new Padding(6);
        chkRegionUserSize.Name = "chkRegionUserSize";
        chkRegionUserSize.Size = new Size(158, 29);
        chkRegionUserSize.TabIndex = 6;
        chkRegionUserSize.Text = "Scale up to:";
        chkRegionUserSize.UseVisualStyleBackColor = true;
        chkRegionUserSize.CheckedChanged += OnUserSizeChanged;
        //
        // chkRegionUserColor
        //
        chkRegionUserColor.AutoSize = true;
        chkRegionUserColor.Location = new Point(9, 99);
        chkRegionUserColor.Margin = new Padding(6);
        chkRegionUserColor.Name = "chkRegionUserColor";
        chkRegionUserColor.Size = new Size(286, 29);
        chkRegionUserColor.TabIndex = 3;
        chkRegionUserColor.Text = "Custom foreground color:";
        chkRegionUserColor.UseVisualStyleBackColor = true;
        chkRegionUserColor.CheckedChanged += OnUserColorChanged;
        //
        // chkRegionItalic
        //
        chkRegionItalic.AutoSize = true;
        chkRegionItalic.Location = new Point(9, 53);
        chkRegionItalic.Margin = new Padding(6);
        chkRegionItalic.Name = "chkRegionItalic";
        chkRegionItalic.Size = new Size(130, 29);
        chkRegionItalic.TabIndex = 2;
        chkRegionItalic.Text = "Italic font";
        chkRegionItalic.UseVisualStyleBackColor = true;
        //
        // chkRegionBold
        //
        chkRegionBold.AutoSize = true;
        chkRegionBold.Location = new Point(9, 7);
        chkRegionBold.Margin = new Padding(6);
        chkRegionBold.Name = "chkRegionBold";
        chkRegionBold.Size = new Size(129, 29);
        chkRegionBold.TabIndex = 1;
        chkRegionBold.Text = "Bold font";
        chkRegionBold.UseVisualStyleBackColor = true;
        //
        // cmbRegionFonts
        //
        cmbRegionFonts.AutoCompleteMode = AutoCompleteMode.Append;
        cmbRegionFonts.AutoCompleteSource = AutoCompleteSource.ListItems;
        cmbRegionFonts.FormattingEnabled = true;
        cmbRegionFonts.Location = new Point(229, 207);
        cmbRegionFonts.Margin = new Padding(6);
        cmbRegionFonts.Name = "cmbRegionFonts";
        cmbRegionFonts.Size = new Size(404, 33);
        cmbRegionFonts.TabIndex = 10;
        //
        // chkRegionUserTypeface
        //
        chkRegionUserTypeface.AutoSize = true;
        chkRegionUserTypeface.Location = new Point(9, 211);
        chkRegionUserTypeface.Margin = new Padding(6);
        chkRegionUserTypeface.Name = "chkRegionUserTypeface";
        chkRegionUserTypeface.Size = new Size(212, 29);
        chkRegionUserTypeface.TabIndex = 9;
        chkRegionUserTypeface.Text = "Custom font face:";
        chkRegionUserTypeface.UseVisualStyleBackColor = true;
        chkRegionUserTypeface.CheckedChanged += OnUserTypefaceChanged;
        //
        // trkSizeRegions
        //
        trkSizeRegions.BackColor = SystemColors.Control;
        trkSizeRegions.Location = new Point(134, 141);
        trkSizeRegions.Margin = new Padding(2);
        trkSizeRegions.Maximum = 200;
        trkSizeRegions.Minimum = 100;
        trkSizeRegions.Name = "trkSizeRegions";
        trkSizeRegions.Size = new Size(420, 90);
        trkSizeRegions.SmallChange = 5;
        trkSizeRegions.TabIndex = 7;
        trkSizeRegions.TickFrequency = 10;
        trkSizeRegions.TickStyle = TickStyle.None;
        trkSizeRegions.Value = 135;
        trkSizeRegions.ValueChanged += OnSizeChanged;
        //
        // RegionNamesSettingsPage
        //
        AutoScaleDimensions = new SizeF(192f, 192f);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(lblSizeRegions);
        Controls.Add(lblRegionColorClickToChange);
        Controls.Add(lblRegionColor);
        Controls.Add(chkRegionUserSize);
        Controls.Add(chkRegionUserColor);
        Controls.Add(chkRegionItalic);
        Controls.Add(chkRegionBold);
        Controls.Add(cmbRegionFonts);
        Controls.Add(chkRegionUserTypeface);
        Controls.Add(trkSizeRegions);
        Margin = new Padding(4);
        MaximumSize = new Size(1000, 700);
        MinimumSize = new Size(1000, 700);
        Name = "RegionDefinitions";
        Size = new Size(1000, 700);
        Load += LateInit;
        ((ISupportInitialize) trkSizeRegions).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
