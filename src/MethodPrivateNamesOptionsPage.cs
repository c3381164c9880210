/*
 * Options page for how private method names are styled: bold, italic, a custom color, a size scale
 * and a custom typeface. LoadSettings copies stored settings into the controls. The color comes
 * from the dark or light theme keys, depending on IsDarkTheme. While the page is open, the color
 * lives in three byte fields: clicking the sample label changes them through PickColor, and
 * SaveSettings writes them back to the keys of the same theme. Each "custom" checkbox enables its
 * own dependent control. The constructor builds the controls before registering them for search.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.EVE;

sealed partial class MethodPrivateNamesOptionsPage : OptionsPageBase
{
    #region Fields

    /// <summary>
    /// Color being edited, held apart from the sample label. LoadSettings fills it for the current
    /// theme, PickColor changes it, and SaveSettings stores it under that theme's keys.
    /// </summary>
    byte vColorR, vColorG, vColorB;

    IContainer vComponents;

    Label vLblMethodSizeValue, vLblMethodColorClickToChange, _lblMethodColor;

    ComboBox vCmbMethodFonts;

    CheckBox vChkMethodUserTypeface, vChkMethodUserSize, vChkMethodUserColor, vChkMethodItalic, vChkMethodBold;

    TrackBar vMethodSlider;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public MethodPrivateNamesOptionsPage() : base("Method Names, Private")
    {
        // Initialize UI components
        VInitializeComponent();
        // Registers these controls for the options search; the size value label,
        // slider and font box are not included.
        GetSearchableControls().AddRange(new List<Control> { vChkMethodBold, vChkMethodItalic, vChkMethodUserColor, _lblMethodColor, vChkMethodUserSize, vChkMethodUserTypeface });
    }

    #endregion

    #region Methods

    #region Event handlers

    // Form loaded
    private void VBaseForm_Load(object sender, EventArgs e)
    {
        // Lay out the rows
        AlignRow(vChkMethodUserColor, _lblMethodColor, vLblMethodColorClickToChange);
        // The size row aligns three controls: checkbox, slider and percent label.
        AlignRow(vChkMethodUserSize, vMethodSlider, vLblMethodSizeValue);
        AlignRow(vChkMethodUserTypeface, vCmbMethodFonts);
        // Moves the sample up by the difference in heights so the two labels end on the same line.
        // With heights 28 and 25, the sample's Top becomes the hint's Top minus 3.
        _lblMethodColor.Top = vLblMethodColorClickToChange.Top - (_lblMethodColor.Height - vLblMethodColorClickToChange.Height);
    }

    #endregion

    // Initialize tab settings
    public override void LoadSettings()
    {
        try
        {
            // Load typefaces
            FillFontFaces(vCmbMethodFonts);

            // Set UI controls
            vChkMethodBold.Checked = Settings.Default.EVE_MethodPrvNamesBold;
            vChkMethodItalic.Checked = Settings.Default.EVE_MethodPrvNamesItalic;
            vChkMethodUserColor.Checked = Settings.Default.EVE_MethodPrvNamesUserColor;
            // The R, G and B fields each make the same theme check, so all three come from one
            // theme's set of keys.
            vColorR = IsDarkTheme() ? Settings.Default.EVE_MethodPrvNamesForeColorR_DK : Settings.Default.EVE_MethodPrvNamesForeColorR_LT;
            vColorG = IsDarkTheme() ? Settings.Default.EVE_MethodPrvNamesForeColorG_DK : Settings.Default.EVE_MethodPrvNamesForeColorG_LT;
            vColorB = IsDarkTheme() ? Settings.Default.EVE_MethodPrvNamesForeColorB_DK : Settings.Default.EVE_MethodPrvNamesForeColorB_LT;
            _lblMethodColor.ForeColor = Color.FromArgb(vColorR, vColorG, vColorB);
            _lblMethodColor.Enabled = vChkMethodUserColor.Checked;
            vChkMethodUserSize.Checked = Settings.Default.EVE_MethodPrvNamesUserSize;
            vMethodSlider.Value = Settings.Default.EVE_MethodPrvNamesSize;
            // Called directly so the percent label shows the loaded size. Assigning Value raises
            // ValueChanged only when the value actually differs.
            VTrkSizeMethods_ValueChanged(null, null);
            vMethodSlider.Enabled = vLblMethodSizeValue.Enabled = vChkMethodUserSize.Checked;
            string typeface = Settings.Default.EVE_MethodPrvNamesTypeface.ToString();
            // Custom typeface counts as on only if a name is stored. An empty name leaves the box
            // unchecked even when the flag is set.
            vChkMethodUserTypeface.Checked = Settings.Default.EVE_MethodPrvNamesUserTypeface && typeface.Length > 0;
            vCmbMethodFonts.Text = typeface;
            vCmbMethodFonts.Enabled = vChkMethodUserTypeface.Checked;
            // Sample background follows the theme: gray 48,48,48 in the dark theme, white
            // otherwise.
            _lblMethodColor.BackColor = IsDarkTheme() ? Color.FromArgb(255, 48, 48, 48) : Color.FromArgb(255, 255, 255, 255);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    // Save and apply tab settings
    public override void SaveSettings()
    {
        try
        {
            // Save UI controls
            Settings.Default.EVE_MethodPrvNamesBold = vChkMethodBold.Checked;
            Settings.Default.EVE_MethodPrvNamesItalic = vChkMethodItalic.Checked;
            Settings.Default.EVE_MethodPrvNamesUserColor = vChkMethodUserColor.Checked;
            // Only the current theme's color keys are written; the other theme's stored color is
            // left as it was.
            if (IsDarkTheme())
            {
                Settings.Default.EVE_MethodPrvNamesForeColorR_DK = vColorR;
                Settings.Default.EVE_MethodPrvNamesForeColorG_DK = vColorG;
                Settings.Default.EVE_MethodPrvNamesForeColorB_DK = vColorB;
            }
            else
            {
                Settings.Default.EVE_MethodPrvNamesForeColorR_LT = vColorR;
                Settings.Default.EVE_MethodPrvNamesForeColorG_LT = vColorG;
                Settings.Default.EVE_MethodPrvNamesForeColorB_LT = vColorB;
            }
            Settings.Default.EVE_MethodPrvNamesUserSize = vChkMethodUserSize.Checked;
            Settings.Default.EVE_MethodPrvNamesSize = vMethodSlider.Value;
            // The typeface is stored only when the typed text exactly matches a listed font.
            // Otherwise the previous name stays, while the checkbox state is still saved.
            if (vCmbMethodFonts.Items.Contains(vCmbMethodFonts.Text))
                Settings.Default.EVE_MethodPrvNamesTypeface = vCmbMethodFonts.Text;
            Settings.Default.EVE_MethodPrvNamesUserTypeface = vChkMethodUserTypeface.Checked;
            // Saves on every call, with no check for changes.
            Settings.Default.Save();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void vChkMethodUserColor_CheckedChanged(object sender, EventArgs e)
    {
        // Enable or disable color sample
        _lblMethodColor.Enabled = vChkMethodUserColor.Checked;
    }

    void VChkMethodUserSize_CheckedChanged(object sender, EventArgs e)
    {
        // Enable or disable font controls
        vMethodSlider.Enabled = vLblMethodSizeValue.Enabled = vChkMethodUserSize.Checked;
    }

    void VChkMethodUserTypeface_CheckedChanged(object sender, EventArgs e)
    {
        // Enable or disable font controls
        vCmbMethodFonts.Enabled = vChkMethodUserTypeface.Checked;
    }

    // Event: Click -> methods font color picker
    private void VLblMethodColor_Click(object sender, EventArgs e)
    {
        try
        {
            // PickColor receives the fields by reference and can overwrite them; the clicked label
            // is passed as sender.
            PickColor(ref vColorR, ref vColorG, ref vColorB, sender);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    // Event: ValueChanged -> Method text size slider change
    private void VTrkSizeMethods_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);
            // Shows the scale as a percent of the slider value, in the range 100 to 200. For
            // example, 135 displays as "135%".
            vLblMethodSizeValue.Text = vMethodSlider.Value + "%";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    // Dispose of disposable objects and dependents when form is closing
    protected override void Dispose(bool isDesposable)
    {
        if (isDesposable && vComponents != null)
            vComponents.Dispose();
        base.Dispose(isDesposable);
    }

    /// <summary>
    /// Builds and places the controls. The slider runs from 100 to 200, starts at 135 and moves in
    /// steps of 5. Checkbox and slider events are wired here.
    /// </summary>
    private void VInitializeComponent()
    {
        this.vLblMethodSizeValue = new System.Windows.Forms.Label();
        this.vLblMethodColorClickToChange = new System.Windows.Forms.Label();
        this._lblMethodColor = new System.Windows.Forms.Label();
        this.vCmbMethodFonts = new System.Windows.Forms.ComboBox();
        this.vChkMethodUserTypeface = new System.Windows.Forms.CheckBox();
        this.vChkMethodUserSize = new System.Windows.Forms.CheckBox();
        this.vChkMethodUserColor = new System.Windows.Forms.CheckBox();
        this.vChkMethodItalic = new System.Windows.Forms.CheckBox();
        this.vChkMethodBold = new System.Windows.Forms.CheckBox();
        this.vMethodSlider = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.vMethodSlider)).BeginInit();
        this.SuspendLayout();
        // 
        // vLblMethodSizeValue
        // 
        this.vLblMethodSizeValue.AutoSize = true;
        this.vLblMethodSizeValue.Location = new System.Drawing.Point(563, 146);
        this.vLblMethodSizeValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.vLblMethodSizeValue.Name = "lblSizeMethods";
        this.vLblMethodSizeValue.Size = new System.Drawing.Size(24, 25);
        this.vLblMethodSizeValue.TabIndex = 9;
        this.vLblMethodSizeValue.Text = "?";
        // 
        // vLblMethodColorClickToChange
        // 
        this.vLblMethodColorClickToChange.AutoSize = true;
        this.vLblMethodColorClickToChange.Location = new System.Drawing.Point(390, 100);
        this.vLblMethodColorClickToChange.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.vLblMethodColorClickToChange.Name = "lblMethodColorClickToChange";
        this.vLblMethodColorClickToChange.Size = new System.Drawing.Size(245, 25);
        this.vLblMethodColorClickToChange.TabIndex = 6;
        this.vLblMethodColorClickToChange.Text = "(click sample to change)";
        // 
        // _lblMethodColor
        // 
        this._lblMethodColor.AutoSize = true;
        this._lblMethodColor.Cursor = System.Windows.Forms.Cursors.Hand;
        this._lblMethodColor.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold);
        this._lblMethodColor.ForeColor = System.Drawing.Color.Red;
        this._lblMethodColor.Location = new System.Drawing.Point(294, 100);
        this._lblMethodColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this._lblMethodColor.Name = "lblMethodColor";
        this._lblMethodColor.Size = new System.Drawing.Size(90, 28);
        this._lblMethodColor.TabIndex = 5;
        this._lblMethodColor.Text = "Sample";
        this._lblMethodColor.Click += new System.EventHandler(this.VLblMethodColor_Click);
        // 
        // vCmbMethodFonts
        // 
        this.vCmbMethodFonts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.vCmbMethodFonts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.vCmbMethodFonts.FormattingEnabled = true;
        this.vCmbMethodFonts.Location = new System.Drawing.Point(231, 207);
        this.vCmbMethodFonts.Margin = new System.Windows.Forms.Padding(6);
        this.vCmbMethodFonts.Name = "cmbMethodFonts";
        this.vCmbMethodFonts.Size = new System.Drawing.Size(404, 33);
        this.vCmbMethodFonts.TabIndex = 11;
        // 
        // vChkMethodUserTypeface
        // 
        this.vChkMethodUserTypeface.AutoSize = true;
        this.vChkMethodUserTypeface.Location = new System.Drawing.Point(9, 211);
        this.vChkMethodUserTypeface.Margin = new System.Windows.Forms.Padding(6);
        this.vChkMethodUserTypeface.Name = "chkMethodUserTypeface";
        this.vChkMethodUserTypeface.Size = new System.Drawing.Size(212, 29);
        this.vChkMethodUserTypeface.TabIndex = 10;
        this.vChkMethodUserTypeface.Text = "Custom font face:";
        this.vChkMethodUserTypeface.UseVisualStyleBackColor = true;
        this.vChkMethodUserTypeface.CheckedChanged += new System.EventHandler(this.VChkMethodUserTypeface_CheckedChanged);
        // 
        // vChkMethodUserSize
        // 
        this.vChkMethodUserSize.AutoSize = true;
        this.vChkMethodUserSize.Location = new System.Drawing.Point(9, 145);
        this.vChkMethodUserSize.Margin = new System.Windows.Forms.Padding(6);
        this.vChkMethodUserSize.Name = "chkMethodUserSize";
        this.vChkMethodUserSize.Size = new System.Drawing.Size(158, 29);
        this.vChkMethodUserSize.TabIndex = 7;
        this.vChkMethodUserSize.Text = "Scale up to:";
        this.vChkMethodUserSize.UseVisualStyleBackColor = true;
        this.vChkMethodUserSize.CheckedChanged += new System.EventHandler(this.VChkMethodUserSize_CheckedChanged);
        // 
        // vChkMethodUserColor
        // 
        this.vChkMethodUserColor.AutoSize = true;
        this.vChkMethodUserColor.Location = new System.Drawing.Point(9, 99);
        this.vChkMethodUserColor.Margin = new System.Windows.Forms.Padding(6);
        this.vChkMethodUserColor.Name = "chkMethodUserColor";
        this.vChkMethodUserColor.Size = new System.Drawing.Size(286, 29);
        this.vChkMethodUserColor.TabIndex = 4;
        this.vChkMethodUserColor.Text = "Custom foreground color:";
        this.vChkMethodUserColor.UseVisualStyleBackColor = true;
        this.vChkMethodUserColor.CheckedChanged += new System.EventHandler(this.vChkMethodUserColor_CheckedChanged);
        // 
        // vChkMethodItalic
        // 
        this.vChkMethodItalic.AutoSize = true;
        this.vChkMethodItalic.Location = new System.Drawing.Point(9, 53);
        this.vChkMethodItalic.Margin = new System.Windows.Forms.Padding(6);
        this.vChkMethodItalic.Name = "chkMethodItalic";
        this.vChkMethodItalic.Size = new System.Drawing.Size(130, 29);
        this.vChkMethodItalic.TabIndex = 3;
        this.vChkMethodItalic.Text = "Italic font";
        this.vChkMethodItalic.UseVisualStyleBackColor = true;
        // 
        // vChkMethodBold
        // 
        this.vChkMethodBold.AutoSize = true;
        this.vChkMethodBold.Location = new System.Drawing.Point(9, 7);
        this.vChkMethodBold.Margin = new System.Windows.Forms.Padding(6);
        this.vChkMethodBold.Name = "chkMethodBold";
        this.vChkMethodBold.Size = new System.Drawing.Size(129, 29);
        this.vChkMethodBold.TabIndex = 2;
        this.vChkMethodBold.Text = "Bold font";
        this.vChkMethodBold.UseVisualStyleBackColor = true;
        // 
        // vMethodSlider
        // 
        this.vMethodSlider.BackColor = System.Drawing.SystemColors.Control;
        this.vMethodSlider.Location = new System.Drawing.Point(134, 141);
        this.vMethodSlider.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
        this.vMethodSlider.Maximum = 200;
        this.vMethodSlider.Minimum = 100;
        this.vMethodSlider.Name = "trkSizeMethods";
        this.vMethodSlider.Size = new System.Drawing.Size(420, 90);
        this.vMethodSlider.SmallChange = 5;
        this.vMethodSlider.TabIndex = 8;
        this.vMethodSlider.TickFrequency = 10;
        this.vMethodSlider.TickStyle = System.Windows.Forms.TickStyle.None;
        this.vMethodSlider.Value = 135;
        this.vMethodSlider.ValueChanged += new System.EventHandler(this.VTrkSizeMethods_ValueChanged);
        // 
        // MethodPrivateNamesOptionsPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.vLblMethodSizeValue);
        this.Controls.Add(this.vLblMethodColorClickToChange);
        this.Controls.Add(this._lblMethodColor);
        this.Controls.Add(this.vCmbMethodFonts);
        this.Controls.Add(this.vChkMethodUserTypeface);
        this.Controls.Add(this.vChkMethodUserSize);
        this.Controls.Add(this.vChkMethodUserColor);
        this.Controls.Add(this.vChkMethodItalic);
        this.Controls.Add(this.vChkMethodBold);
        this.Controls.Add(this.vMethodSlider);
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "MethodPrvDefinitions";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.VBaseForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.vMethodSlider)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
