/*
 * An options page that edits bold, italic, colour, size and typeface settings for public method
 * names. LoadSettings copies the stored values into the controls, and SaveSettings writes them
 * back and saves. Colour is stored separately for dark and light themes, and IsDarkTheme picks
 * which set is read or written. The check boxes enable or disable their related controls, both on
 * load and when toggled.
 */
#region Imports...

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

/// <summary>
/// Offerts the "method public colorization" options page for the "EVE" options.
/// </summary>
internal sealed class MethodPublicNamesOptionsPage : OptionsPageBase
{
    #region Variables...

    /// <summary>
    /// The three colour bytes are held in fields rather than read from the label, so that PickColor
    /// can update them by reference and SaveSettings can store them.
    /// </summary>
    private byte _red;
    private byte _green;
    private byte _blue;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblSizeMethods;
    private System.Windows.Forms.Label lblMethodColorClickToChange;
    private System.Windows.Forms.Label lblMethodColor;
    private System.Windows.Forms.ComboBox cmbMethodFonts;
    private System.Windows.Forms.CheckBox chkMethodUserTypeface;
    private System.Windows.Forms.CheckBox chkMethodUserSize;
    private System.Windows.Forms.CheckBox chkMethodUserColor;
    private System.Windows.Forms.CheckBox chkMethodItalic;
    private System.Windows.Forms.CheckBox chkMethodBold;
    private System.Windows.Forms.TrackBar trkSizeMethods;

    #endregion

    #region Constructors/Destructors...

    public MethodPublicNamesOptionsPage()
      : base("Method Names, Public")
    {
        this.InitializeComponent();

        // Only these controls are listed in the options search. The track bar, the font list and
        // the "click to change" hint are left out.
        this.GetSearchableControls().AddRange(new List<Control>
            {
              this.chkMethodBold, this.chkMethodItalic, this.chkMethodUserColor, 
              this.lblMethodColor, this.chkMethodUserSize, this.chkMethodUserTypeface
            });
    }

    #endregion

    #region Event Handlers...

    private void HandleMethodPubColor_Load(object sender, EventArgs e)
    {
        // Lines up each option check box with the controls on its row.
        this.AlignRow(this.chkMethodUserColor, this.lblMethodColor, this.lblMethodColorClickToChange);
        this.AlignRow(this.chkMethodUserSize, this.trkSizeMethods, this.lblSizeMethods);
        this.AlignRow(this.chkMethodUserTypeface, this.cmbMethodFonts);
        // Aligns the bottom of the sample with the bottom of the hint. With heights 28 and 25 and
        // the hint at top 100, the sample moves to 100 - 3 = 97, and both end at 125.
        this.lblMethodColor.Top = (this.lblMethodColorClickToChange.Top - (this.lblMethodColor.Height - this.lblMethodColorClickToChange.Height));
    }

    public override void LoadSettings()
    {
        try
        {
            // The font list is filled before its Text is set, so the stored typeface can match a
            // listed item.
            this.FillFontFaces(this.cmbMethodFonts);

            this.chkMethodBold.Checked = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesBold;
            this.chkMethodItalic.Checked = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesItalic;
            this.chkMethodUserColor.Checked = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserColor;

            // Only the colour set for the active theme is loaded; the other theme's stored colour
            // is left untouched.
            this._red = (this.IsDarkTheme()) ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorR_DK : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorR_LT;
            this._green = (this.IsDarkTheme()) ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorG_DK : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorG_LT;
            this._blue = (this.IsDarkTheme()) ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorB_DK : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorB_LT;
            // The sample text shows the chosen colour. The click handler edits the three fields
            // through PickColor.
            this.lblMethodColor.ForeColor = Color.FromArgb(this._red, this._green, this._blue);
            this.lblMethodColor.Enabled = this.chkMethodUserColor.Checked;
            this.chkMethodUserSize.Checked = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserSize;

            this.trkSizeMethods.Value = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesSize;
            // Called directly because ValueChanged fires only on a change. With the designer value
            // of 135 and a stored 135, the label would otherwise keep its "?" text. A stored value
            // outside 100 to 200 makes the Value setter throw, and the catch below then skips the
            // rest of loading.
            this.trkSizeMethods_ValueChanged(null, null);

            this.trkSizeMethods.Enabled = this.lblSizeMethods.Enabled = this.chkMethodUserSize.Checked;
            var typefaceName = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesTypeface.ToString();
            // The custom typeface box stays unchecked when no name is stored, even if the stored
            // flag is true.
            this.chkMethodUserTypeface.Checked = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserTypeface && typefaceName.Length > 0;

            this.cmbMethodFonts.Text = typefaceName;
            this.cmbMethodFonts.Enabled = this.chkMethodUserTypeface.Checked;

            // The sample's background follows the theme, so the chosen foreground colour is
            // previewed against a matching backdrop.
            this.lblMethodColor.BackColor = (this.IsDarkTheme()) ? Color.FromArgb(255, 48, 48, 48) : Color.FromArgb(255, 255, 255, 255);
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
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesBold = this.chkMethodBold.Checked;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesItalic = this.chkMethodItalic.Checked;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserColor = this.chkMethodUserColor.Checked;

            // The colour goes only into the slots of the theme that is active now, so each theme
            // keeps its own colour.
            if (IsDarkTheme())
            {
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorR_DK = this._red;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorG_DK = this._green;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorB_DK = this._blue;
            }
            else
            {
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorR_LT = this._red;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorG_LT = this._green;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesForeColorB_LT = this._blue;
            }

            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserSize = this.chkMethodUserSize.Checked;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesSize = this.trkSizeMethods.Value;

            // A typed name that matches no listed font is not stored, and the previously stored
            // typeface stays. The flag on the next line is saved either way.
            if (this.cmbMethodFonts.Items.Contains(this.cmbMethodFonts.Text))
            {
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesTypeface = this.cmbMethodFonts.Text;
            }

            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_MethodPubNamesUserTypeface = this.chkMethodUserTypeface.Checked;

            // Until Save runs, the assignments above change only the in-memory settings.
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.Save();
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    private void chk_MethodUserColor_CheckedChanged(object sender, EventArgs e)
    {
        // The sample stays clickable only while custom colour is on, the same rule LoadSettings
        // applies.
        this.lblMethodColor.Enabled = this.chkMethodUserColor.Checked;
    }

    private void chk_MethodUserSize_CheckedChanged(object sender, EventArgs e)
    {
        // The track bar and its percentage label follow the size check box together.
        this.trkSizeMethods.Enabled = this.lblSizeMethods.Enabled = this.chkMethodUserSize.Checked;
    }

    private void chk_MethodUserTypeface_CheckedChanged(object sender, EventArgs e)
    {
        this.cmbMethodFonts.Enabled = this.chkMethodUserTypeface.Checked;
    }

    private void chcMethodColor_Click(object sender, EventArgs e)
    {
        try
        {
            // PickColor gets the clicked control as sender along with the three fields.
            this.PickColor(ref this._red, ref this._green, ref this._blue, sender);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void trkSizeMethods_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            this.UpdateTrackBarToolTip((TrackBar)sender);
            // Shows the track bar value as a percentage; for example, 135 becomes "135%".
            this.lblSizeMethods.Text = this.trkSizeMethods.Value + @"%";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    #endregion

    #region IDisposable Members...

    protected override void Dispose(bool disposing)
    {
        // Releases the designer's component container before base disposal runs.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code...

    /// <summary> 
    ///  Required method for Designer support - do not modify 
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblSizeMethods = new System.Windows.Forms.Label();
        this.lblMethodColorClickToChange = new System.Windows.Forms.Label();
        this.lblMethodColor = new System.Windows.Forms.Label();
        this.cmbMethodFonts = new System.Windows.Forms.ComboBox();
        this.chkMethodUserTypeface = new System.Windows.Forms.CheckBox();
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
        this.lblMethodColor.Click += new System.EventHandler(this.chcMethodColor_Click);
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
        this.chkMethodUserTypeface.CheckedChanged += new System.EventHandler(this.chk_MethodUserTypeface_CheckedChanged);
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
        this.chkMethodUserSize.CheckedChanged += new System.EventHandler(this.chk_MethodUserSize_CheckedChanged);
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
        this.chkMethodUserColor.CheckedChanged += new System.EventHandler(this.chk_MethodUserColor_CheckedChanged);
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
        this.trkSizeMethods.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
        this.trkSizeMethods.Maximum = 200;
        this.trkSizeMethods.Minimum = 100;
        this.trkSizeMethods.Name = "trkSizeMethods";
        this.trkSizeMethods.Size = new System.Drawing.Size(420, 90);
        this.trkSizeMethods.SmallChange = 5;
        this.trkSizeMethods.TabIndex = 8;
        this.trkSizeMethods.TickFrequency = 10;
        this.trkSizeMethods.TickStyle = System.Windows.Forms.TickStyle.None;
        this.trkSizeMethods.Value = 135;
        this.trkSizeMethods.ValueChanged += new System.EventHandler(this.trkSizeMethods_ValueChanged);
        // 
        // MethodPubDefinitions
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblSizeMethods);
        this.Controls.Add(this.lblMethodColorClickToChange);
        this.Controls.Add(this.lblMethodColor);
        this.Controls.Add(this.cmbMethodFonts);
        this.Controls.Add(this.chkMethodUserTypeface);
        this.Controls.Add(this.chkMethodUserSize);
        this.Controls.Add(this.chkMethodUserColor);
        this.Controls.Add(this.chkMethodItalic);
        this.Controls.Add(this.chkMethodBold);
        this.Controls.Add(this.trkSizeMethods);
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "MethodPubDefinitions";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.HandleMethodPubColor_Load);
        ((System.ComponentModel.ISupportInitialize)(this.trkSizeMethods)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
