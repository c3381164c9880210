/*
 * An options page for how type names are drawn: bold, italic, an optional custom foreground
 * colour, an optional size scale of 100 to 200 percent, and an optional font face. LoadSettings
 * fills the font list, then copies EVE_ClassNames settings into the controls and three colour byte
 * fields. SaveSettings writes them back and persists them. The colour is kept in those fields, not
 * in a control, because the colour picker updates them by reference. The dark or light theme
 * decides which stored colour set is read and written. Each option checkbox enables its dependent
 * control through a CheckedChanged handler, and LoadSettings sets the same links directly.
 */
using SyvoRix.CodeSMART.Features.EVE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#region sealed class TypeNamesPage : OptionsPageBase
internal sealed class TypeNamesPage : OptionsPageBase
{
    /// <summary>
    /// Current colour channels, filled by LoadSettings, changed by PickColor and written by
    /// SaveSettings.
    /// </summary>
    private byte m_ForeColorR;
    private byte m_ForeColorG;
    private byte m_ForeColorB;
    /// <summary>
    /// Never assigned by InitializeComponent, so it stays null and Dispose skips it.
    /// </summary>
    private IContainer components;

    private Label lblSizeClasses;
    private Label lblClassColorClickToChange;
    private Label lblClassColor;
    private CheckBox chkClassUserSize;
    private CheckBox chkClassUserColor;
    private CheckBox chkClassItalic;
    private CheckBox chkClassBold;
    private ComboBox cmbClassFonts;
    private CheckBox chkClassUserTypeface;
    private TrackBar trkSizeClasses;

    ///////////////////////////////////////////////////////////////////////
    public TypeNamesPage() : base("Type Names")
    {
        InitializeComponent();

        // The track bar, the font combo and the size and hint labels are not searchable.
        GetSearchableControls().AddRange(new List<Control>() { 
            chkClassBold,
            chkClassItalic,
            chkClassUserColor,
            lblClassColor,
            chkClassUserSize,
            chkClassUserTypeface
        });
    }

    ///////////////////////////////////////////////////////////////////////
    private void OnLoad(object sender, EventArgs e) 
    {
        AlignRow(chkClassUserColor, lblClassColor, lblClassColorClickToChange, null, null);
        AlignRow(chkClassUserSize, trkSizeClasses, lblSizeClasses, null, null);
        AlignRow(chkClassUserTypeface, cmbClassFonts, null, null, null);
        // Moves the sample label up by its height difference with the hint label so that their
        // bottoms line up. For example, heights 28 and 25 place the sample 3 pixels higher than
        // the hint.
        lblClassColor.Top = lblClassColorClickToChange.Top - (lblClassColor.Height-lblClassColorClickToChange.Height);
    }

    ///////////////////////////////////////////////////////////////////////
    public override void LoadSettings()
    {
        try
        {
            // Fills the font combo before its Text is assigned further down.
            FillFontFaces(cmbClassFonts);

            chkClassBold.Checked = Settings.Default.EVE_ClassNamesBold;
            chkClassItalic.Checked = Settings.Default.EVE_ClassNamesItalic;

            chkClassUserColor.Checked = Settings.Default.EVE_ClassNamesUserColor;
            // Dark and light themes keep separate colour sets. SaveSettings asks IsDarkTheme
            // again, so the values return to the set they came from only if both calls agree.
            m_ForeColorR = IsDarkTheme() ?
                Settings.Default.EVE_ClassNamesForeColorR_DK :
                Settings.Default.EVE_ClassNamesForeColorR_LT;
            m_ForeColorG = IsDarkTheme() ?
                Settings.Default.EVE_ClassNamesForeColorG_DK :
                Settings.Default.EVE_ClassNamesForeColorG_LT;
            m_ForeColorB = IsDarkTheme() ?
                Settings.Default.EVE_ClassNamesForeColorB_DK :
                Settings.Default.EVE_ClassNamesForeColorB_LT;
            // Shows the sample in the loaded colour, replacing the red set in the designer.
            lblClassColor.ForeColor = System.Drawing.Color.FromArgb(m_ForeColorR, m_ForeColorG, m_ForeColorB);
            lblClassColor.Enabled = chkClassUserColor.Checked;

            chkClassUserSize.Checked = Settings.Default.EVE_ClassNamesUserSize;
            // A stored size outside the track bar's 100 to 200 range makes the Value setter throw,
            // and the catch then skips every later load step.
            trkSizeClasses.Value = Settings.Default.EVE_ClassNamesSize;
            // Called by hand because ValueChanged fires only on a real change. With a stored 135,
            // equal to the designer value, the label would otherwise keep its "?" text.
            trkSizeClasses_ValueChanged(null, null);
            trkSizeClasses.Enabled = lblSizeClasses.Enabled = chkClassUserSize.Checked;

            string savedTypeface = Settings.Default.EVE_ClassNamesTypeface.ToString();
            // Ticked only when the option is on and a face name is stored; with no stored name the
            // box stays unticked.
            chkClassUserTypeface.Checked = Settings.Default.EVE_ClassNamesUserTypeface &&
                savedTypeface.Length > 0;
            cmbClassFonts.Text = savedTypeface;
            cmbClassFonts.Enabled = chkClassUserTypeface.Checked;

            // The sample's background follows the theme: RGB 48, 48, 48 on a dark theme and white
            // otherwise.
            lblClassColor.BackColor = IsDarkTheme() ?
                System.Drawing.Color.FromArgb(255, 48, 48, 48) :
                System.Drawing.Color.FromArgb(255, 255, 255, 255);
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    public override void SaveSettings()
    {
        try
        {
            Settings.Default.EVE_ClassNamesBold = chkClassBold.Checked;
            Settings.Default.EVE_ClassNamesItalic = chkClassItalic.Checked;

            Settings.Default.EVE_ClassNamesUserColor = chkClassUserColor.Checked;

            if (IsDarkTheme())
            {
                Settings.Default.EVE_ClassNamesForeColorR_DK = m_ForeColorR;
                Settings.Default.EVE_ClassNamesForeColorG_DK = m_ForeColorG;
                Settings.Default.EVE_ClassNamesForeColorB_DK = m_ForeColorB;
            }
            else
            {
                Settings.Default.EVE_ClassNamesForeColorR_LT = m_ForeColorR;
                Settings.Default.EVE_ClassNamesForeColorG_LT = m_ForeColorG;
                Settings.Default.EVE_ClassNamesForeColorB_LT = m_ForeColorB;
            }

            Settings.Default.EVE_ClassNamesUserSize = chkClassUserSize.Checked;
            Settings.Default.EVE_ClassNamesSize = trkSizeClasses.Value;

            // A typed name that is not in the list is not saved, leaving the earlier stored face,
            // although the user-typeface flag below is still written.
            if (cmbClassFonts.Items.Contains(cmbClassFonts.Text))
            {
                Settings.Default.EVE_ClassNamesTypeface = cmbClassFonts.Text;
            }

            Settings.Default.EVE_ClassNamesUserTypeface = chkClassUserTypeface.Checked;

            Settings.Default.Save();
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    private void chkClassUserColor_CheckedChanged(object sender, EventArgs e)
    {
        // Only greys out the sample; the colour bytes stay as they are and are still saved.
        lblClassColor.Enabled = chkClassUserColor.Checked;
    }

    ///////////////////////////////////////////////////////////////////////
    private void chkClassUserSize_CheckedChanged(object sender, EventArgs e)
    {
        // The chained assignment gives the track bar and its percentage label the same enabled
        // state.
        trkSizeClasses.Enabled = lblSizeClasses.Enabled = chkClassUserSize.Checked;
    }

    ///////////////////////////////////////////////////////////////////////
    private void chkClassUserTypeface_CheckedChanged(object sender, EventArgs e)
    {
        // Disabling the combo leaves its text in place, so SaveSettings still stores a listed
        // face.
        cmbClassFonts.Enabled = chkClassUserTypeface.Checked;
    }

    ///////////////////////////////////////////////////////////////////////
    private void lblClassColor_Click(object sender, EventArgs e)
    {
        try
        {
            // The byte fields are passed by ref, so a colour chosen here is kept until
            // SaveSettings writes it.
            PickColor(ref m_ForeColorR, ref m_ForeColorG, ref m_ForeColorB, sender);
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    private void trkSizeClasses_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);
            // For example, a value of 150 shows "150%".
            lblSizeClasses.Text = trkSizeClasses.Value + "%";
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    ///////////////////////////////////////////////////////////////////////
    private void InitializeComponent()
    {
        this.lblSizeClasses = new System.Windows.Forms.Label();
        this.lblClassColorClickToChange = new System.Windows.Forms.Label();
        this.lblClassColor = new System.Windows.Forms.Label();
        this.chkClassUserSize = new System.Windows.Forms.CheckBox();
        this.chkClassUserColor = new System.Windows.Forms.CheckBox();
        this.chkClassItalic = new System.Windows.Forms.CheckBox();
        this.chkClassBold = new System.Windows.Forms.CheckBox();
        this.cmbClassFonts = new System.Windows.Forms.ComboBox();
        this.chkClassUserTypeface = new System.Windows.Forms.CheckBox();
        this.trkSizeClasses = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.trkSizeClasses)).BeginInit();
        this.SuspendLayout();
        // 
        // lblSizeClasses
        // 
        this.lblSizeClasses.AutoSize = true;
        this.lblSizeClasses.Location = new System.Drawing.Point(565, 146);
        this.lblSizeClasses.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblSizeClasses.Name = "lblSizeClasses";
        this.lblSizeClasses.Size = new System.Drawing.Size(24, 25);
        this.lblSizeClasses.TabIndex = 9;
        this.lblSizeClasses.Text = "?";
        // 
        // lblClassColorClickToChange
        // 
        this.lblClassColorClickToChange.AutoSize = true;
        this.lblClassColorClickToChange.Location = new System.Drawing.Point(403, 100);
        this.lblClassColorClickToChange.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblClassColorClickToChange.Name = "lblClassColorClickToChange";
        this.lblClassColorClickToChange.Size = new System.Drawing.Size(245, 25);
        this.lblClassColorClickToChange.TabIndex = 6;
        this.lblClassColorClickToChange.Text = "(click sample to change)";
        // 
        // lblClassColor
        // 
        this.lblClassColor.AutoSize = true;
        this.lblClassColor.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lblClassColor.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblClassColor.ForeColor = System.Drawing.Color.Red;
        this.lblClassColor.Location = new System.Drawing.Point(307, 100);
        this.lblClassColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblClassColor.Name = "lblClassColor";
        this.lblClassColor.Size = new System.Drawing.Size(90, 28);
        this.lblClassColor.TabIndex = 5;
        this.lblClassColor.Text = "Sample";
        this.lblClassColor.Click += new System.EventHandler(this.lblClassColor_Click);
        // 
        // chkClassUserSize
        // 
        this.chkClassUserSize.AutoSize = true;
        this.chkClassUserSize.Location = new System.Drawing.Point(9, 145);
        this.chkClassUserSize.Margin = new System.Windows.Forms.Padding(6);
        this.chkClassUserSize.Name = "chkClassUserSize";
        this.chkClassUserSize.Size = new System.Drawing.Size(158, 29);
        this.chkClassUserSize.TabIndex = 7;
        this.chkClassUserSize.Text = "Scale up to:";
        this.chkClassUserSize.UseVisualStyleBackColor = true;
        this.chkClassUserSize.CheckedChanged += new System.EventHandler(this.chkClassUserSize_CheckedChanged);
        // 
        // chkClassUserColor
        // 
        this.chkClassUserColor.AutoSize = true;
        this.chkClassUserColor.Location = new System.Drawing.Point(9, 99);
        this.chkClassUserColor.Margin = new System.Windows.Forms.Padding(6);
        this.chkClassUserColor.Name = "chkClassUserColor";
        this.chkClassUserColor.Size = new System.Drawing.Size(286, 29);
        this.chkClassUserColor.TabIndex = 4;
        this.chkClassUserColor.Text = "Custom foreground color:";
        this.chkClassUserColor.UseVisualStyleBackColor = true;
        this.chkClassUserColor.CheckedChanged += new System.EventHandler(this.chkClassUserColor_CheckedChanged);
        // 
        // chkClassItalic
        // 
        this.chkClassItalic.AutoSize = true;
        this.chkClassItalic.Location = new System.Drawing.Point(9, 53);
        this.chkClassItalic.Margin = new System.Windows.Forms.Padding(6);
        this.chkClassItalic.Name = "chkClassItalic";
        this.chkClassItalic.Size = new System.Drawing.Size(130, 29);
        this.chkClassItalic.TabIndex = 3;
        this.chkClassItalic.Text = "Italic font";
        this.chkClassItalic.UseVisualStyleBackColor = true;
        // 
        // chkClassBold
        // 
        this.chkClassBold.AutoSize = true;
        this.chkClassBold.Location = new System.Drawing.Point(9, 7);
        this.chkClassBold.Margin = new System.Windows.Forms.Padding(6);
        this.chkClassBold.Name = "chkClassBold";
        this.chkClassBold.Size = new System.Drawing.Size(129, 29);
        this.chkClassBold.TabIndex = 2;
        this.chkClassBold.Text = "Bold font";
        this.chkClassBold.UseVisualStyleBackColor = true;
        // 
        // cmbClassFonts
        // 
        this.cmbClassFonts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.cmbClassFonts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmbClassFonts.FormattingEnabled = true;
        this.cmbClassFonts.Location = new System.Drawing.Point(231, 207);
        this.cmbClassFonts.Margin = new System.Windows.Forms.Padding(6);
        this.cmbClassFonts.Name = "cmbClassFonts";
        this.cmbClassFonts.Size = new System.Drawing.Size(404, 33);
        this.cmbClassFonts.TabIndex = 11;
        // 
        // chkClassUserTypeface
        // 
        this.chkClassUserTypeface.AutoSize = true;
        this.chkClassUserTypeface.Location = new System.Drawing.Point(9, 211);
        this.chkClassUserTypeface.Margin = new System.Windows.Forms.Padding(6);
        this.chkClassUserTypeface.Name = "chkClassUserTypeface";
        this.chkClassUserTypeface.Size = new System.Drawing.Size(212, 29);
        this.chkClassUserTypeface.TabIndex = 10;
        this.chkClassUserTypeface.Text = "Custom font face:";
        this.chkClassUserTypeface.UseVisualStyleBackColor = true;
        this.chkClassUserTypeface.CheckedChanged += new System.EventHandler(this.chkClassUserTypeface_CheckedChanged);
        // 
        // trkSizeClasses
        // 
        this.trkSizeClasses.BackColor = System.Drawing.SystemColors.Control;
        this.trkSizeClasses.Location = new System.Drawing.Point(137, 141);
        this.trkSizeClasses.Margin = new System.Windows.Forms.Padding(2);
        this.trkSizeClasses.Maximum = 200;
        this.trkSizeClasses.Minimum = 100;
        this.trkSizeClasses.Name = "trkSizeClasses";
        this.trkSizeClasses.Size = new System.Drawing.Size(420, 90);
        this.trkSizeClasses.SmallChange = 5;
        this.trkSizeClasses.TabIndex = 8;
        this.trkSizeClasses.TickFrequency = 10;
        this.trkSizeClasses.TickStyle = System.Windows.Forms.TickStyle.None;
        this.trkSizeClasses.Value = 135;
        this.trkSizeClasses.ValueChanged += new System.EventHandler(this.trkSizeClasses_ValueChanged);
        // 
        // TypeDefinitions
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblSizeClasses);
        this.Controls.Add(this.lblClassColorClickToChange);
        this.Controls.Add(this.lblClassColor);
        this.Controls.Add(this.chkClassUserSize);
        this.Controls.Add(this.chkClassUserColor);
        this.Controls.Add(this.chkClassItalic);
        this.Controls.Add(this.chkClassBold);
        this.Controls.Add(this.cmbClassFonts);
        this.Controls.Add(this.chkClassUserTypeface);
        this.Controls.Add(this.trkSizeClasses);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "TypeDefinitions";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OnLoad);
        ((System.ComponentModel.ISupportInitialize)(this.trkSizeClasses)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
#endregion
