using SyvoRix.CodeSMART.Features.CodeMap;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class TextEffectsPage : OptionsPageBase
{
    private System.ComponentModel.IContainer components = null;

    private CheckBox chkBoldRegions;
    private ComboBox cmbFontWeight;
    private Label lblFontWeight;
    private ComboBox cmbFontSize;
    private Label lblFontSize;
    private NumericUpDown upDownRegionsOpacity;
    private Label lblRegionNames;
    private NumericUpDown upDownParametersOpacity;
    private Label lblParametersOpacity;
    private NumericUpDown updownCondensedParams;
    private NumericUpDown updownCondensedFont;
    private NumericUpDown updownWidenInterfaceImplTitles;
    private NumericUpDown updownWidenTypeTitles;
    private CheckBox chkCondensedParam;
    private CheckBox chkUseCondensed;
    private Label lblFontFace;
    private ComboBox cmbClassFonts;
    private CheckBox chkUseWiderFontsInterfaceImpl;
    private CheckBox chkUseWiderFontsTypes;
    private CheckBox chkTagCloudStyleHistory;
    private NumericUpDown upDownTagCloudStyleHistoryMinCount;

    public TextEffectsPage()
        : base("Font, Text Effects")
    {
        InitializeComponent();
        GetSearchableControls().AddRange(new List<Control>()
        {
            lblFontFace,
            lblFontSize,
            chkUseWiderFontsInterfaceImpl,
            chkUseWiderFontsTypes,
            chkUseCondensed,
            chkCondensedParam,
            lblParametersOpacity,
            lblRegionNames,
            chkTagCloudStyleHistory
        });
    }

    private void TextEffects_Load(object sender, EventArgs e)
    {
        AlignRow(lblFontWeight, cmbFontWeight, null, null, null);
        cmbFontSize.Left = cmbClassFonts.Left = cmbFontWeight.Left;
        AlignRow(chkUseCondensed, updownCondensedFont, null, null, null);
        AlignRow(chkCondensedParam, updownCondensedParams, null, null, null);
        AlignRow(chkUseWiderFontsTypes, updownWidenTypeTitles, null, null, null);
        AlignRow(chkUseWiderFontsInterfaceImpl, updownWidenInterfaceImplTitles, null, null, null);
        AlignRow(lblParametersOpacity, upDownParametersOpacity, null, null, null);
        AlignRow(lblRegionNames, upDownRegionsOpacity, null, null, null);
        AlignRow(chkTagCloudStyleHistory, upDownTagCloudStyleHistoryMinCount, null, null, null);
    }

    public override void LoadSettings()
    {
        try
        {
            updownWidenTypeTitles.Value = (decimal)Settings.Default.CM_TypeTitlesWidenBy;
            updownWidenTypeTitles.Enabled = chkUseWiderFontsTypes.Checked = Settings.Default.CM_UseSlightlyWiderFontsForTypes;
            updownWidenInterfaceImplTitles.Value = (decimal)Settings.Default.CM_InterfaceImplTitlesWidenBy;
            updownWidenInterfaceImplTitles.Enabled = chkUseWiderFontsInterfaceImpl.Checked = Settings.Default.CM_UseSlightlyWiderFontsForInterfaceImpl;
            updownCondensedFont.Value = (decimal)Settings.Default.CM_CondenseFontBy;
            updownCondensedFont.Enabled = chkUseCondensed.Checked = Settings.Default.CM_UseCondensedFont;
            updownCondensedParams.Value = (decimal)Settings.Default.CM_CondenseParameterListBy;
            updownCondensedParams.Enabled = chkCondensedParam.Checked = Settings.Default.CM_UseCondensedParameterList;
            upDownParametersOpacity.Value = (decimal)Settings.Default.CM_OpacityParameters;
            upDownRegionsOpacity.Value = (decimal)Settings.Default.CM_OpacityRegions;
            FillFontFaces(cmbClassFonts);
            cmbClassFonts.Text = PackageServices.GetPackage().GetCodeMapState().ResolveFontFamily(Settings.Default.CM_FontFace);
            FillFontSizes(cmbFontSize);
            cmbFontSize.Text = Settings.Default.CM_FontSize.ToString();
            cmbFontWeight.SelectedIndex = Settings.Default.CM_ItemStandardFontSemiBold;
            chkBoldRegions.Checked = Settings.Default.CM_BoldRegions;
            upDownTagCloudStyleHistoryMinCount.Value = (decimal)Settings.Default.CM_TagCloudStyleHistoryMinItemCount;
            upDownTagCloudStyleHistoryMinCount.Enabled = chkTagCloudStyleHistory.Checked = Settings.Default.CM_TagCloudStyleHistory;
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
            Settings.Default.CM_ItemStandardFontSemiBold = cmbFontWeight.SelectedIndex;
            Settings.Default.CM_UseSlightlyWiderFontsForTypes = chkUseWiderFontsTypes.Checked;
            Settings.Default.CM_TypeTitlesWidenBy = (int)updownWidenTypeTitles.Value;
            Settings.Default.CM_UseSlightlyWiderFontsForInterfaceImpl = chkUseWiderFontsInterfaceImpl.Checked;
            Settings.Default.CM_InterfaceImplTitlesWidenBy = (int)updownWidenInterfaceImplTitles.Value;
            Settings.Default.CM_UseCondensedFont = chkUseCondensed.Checked;
            Settings.Default.CM_CondenseFontBy = (int)updownCondensedFont.Value;
            Settings.Default.CM_UseCondensedParameterList = chkCondensedParam.Checked;
            Settings.Default.CM_CondenseParameterListBy = (int)updownCondensedParams.Value;
            if (cmbClassFonts.Text.Trim() != Settings.Default.CM_FontFace)
            {
                Settings.Default.CM_FontFace = cmbClassFonts.Text.Trim();
                SetSettingsChanged(true);
            }
            if (cmbFontSize.Text.Trim() != Convert.ToString(Settings.Default.CM_FontSize))
            {
                Settings.Default.CM_FontSize = Convert.ToInt32(cmbFontSize.Text.Trim());
                SetSettingsChanged(true);
            }
            Settings.Default.CM_OpacityParameters = (int)upDownParametersOpacity.Value;
            Settings.Default.CM_OpacityRegions = (int)upDownRegionsOpacity.Value;
            Settings.Default.CM_BoldRegions = chkBoldRegions.Checked;
            Settings.Default.CM_TagCloudStyleHistory = chkTagCloudStyleHistory.Checked;
            Settings.Default.CM_TagCloudStyleHistoryMinItemCount = (int)upDownTagCloudStyleHistoryMinCount.Value;
            Settings.Default.Save();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void FillFontSizes(ComboBox comboBox)
    {
        try
        {
            comboBox.Items.Add("9");
            comboBox.Items.Add("10");
            comboBox.Items.Add("11");
            comboBox.Items.Add("12");
            comboBox.Items.Add("13");
            comboBox.Items.Add("14");
            comboBox.Items.Add("16");
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void chkUseWiderFontsTypes_CheckedChanged(object sender, EventArgs e)
    {
        updownWidenTypeTitles.Enabled = chkUseWiderFontsTypes.Checked;
    }

    private void chkUseWiderFontsInterfaceImpl_CheckedChanged(object sender, EventArgs e)
    {
        updownWidenInterfaceImplTitles.Enabled = chkUseWiderFontsInterfaceImpl.Checked;
    }

    private void chkUseCondensed_CheckedChanged(object sender, EventArgs e)
    {
        updownCondensedFont.Enabled = chkUseCondensed.Checked;
    }

    private void chkCondensedParam_CheckedChanged(object sender, EventArgs e)
    {
        updownCondensedParams.Enabled = chkCondensedParam.Checked;
    }

    private void cmbClassFonts_Leave(object sender, EventArgs e)
    {
        try
        {
            cmbClassFonts.Text = PackageServices.GetPackage().GetCodeMapState().ResolveFontFamily(cmbClassFonts.Text);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void chkTagCloudStyleHistory_CheckedChanged(object sender, EventArgs e)
    {
        upDownTagCloudStyleHistoryMinCount.Enabled = chkTagCloudStyleHistory.Checked;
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
        this.chkBoldRegions = new System.Windows.Forms.CheckBox();
        this.cmbFontWeight = new System.Windows.Forms.ComboBox();
        this.lblFontWeight = new System.Windows.Forms.Label();
        this.cmbFontSize = new System.Windows.Forms.ComboBox();
        this.lblFontSize = new System.Windows.Forms.Label();
        this.upDownRegionsOpacity = new System.Windows.Forms.NumericUpDown();
        this.lblRegionNames = new System.Windows.Forms.Label();
        this.upDownParametersOpacity = new System.Windows.Forms.NumericUpDown();
        this.lblParametersOpacity = new System.Windows.Forms.Label();
        this.updownCondensedParams = new System.Windows.Forms.NumericUpDown();
        this.updownCondensedFont = new System.Windows.Forms.NumericUpDown();
        this.updownWidenInterfaceImplTitles = new System.Windows.Forms.NumericUpDown();
        this.updownWidenTypeTitles = new System.Windows.Forms.NumericUpDown();
        this.chkCondensedParam = new System.Windows.Forms.CheckBox();
        this.chkUseCondensed = new System.Windows.Forms.CheckBox();
        this.lblFontFace = new System.Windows.Forms.Label();
        this.cmbClassFonts = new System.Windows.Forms.ComboBox();
        this.chkUseWiderFontsInterfaceImpl = new System.Windows.Forms.CheckBox();
        this.chkUseWiderFontsTypes = new System.Windows.Forms.CheckBox();
        this.chkTagCloudStyleHistory = new System.Windows.Forms.CheckBox();
        this.upDownTagCloudStyleHistoryMinCount = new System.Windows.Forms.NumericUpDown();
        ((System.ComponentModel.ISupportInitialize)(this.upDownRegionsOpacity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.upDownParametersOpacity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownCondensedParams)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownCondensedFont)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownWidenInterfaceImplTitles)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownWidenTypeTitles)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.upDownTagCloudStyleHistoryMinCount)).BeginInit();
        this.SuspendLayout();
        // 
        // chkBoldRegions
        // 
        this.chkBoldRegions.AutoSize = true;
        this.chkBoldRegions.Location = new System.Drawing.Point(9, 524);
        this.chkBoldRegions.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkBoldRegions.Name = "chkBoldRegions";
        this.chkBoldRegions.Size = new System.Drawing.Size(234, 29);
        this.chkBoldRegions.TabIndex = 18;
        this.chkBoldRegions.Text = "Bold regions names";
        this.chkBoldRegions.UseVisualStyleBackColor = true;
        // 
        // cmbFontWeight
        // 
        this.cmbFontWeight.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.cmbFontWeight.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmbFontWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbFontWeight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbFontWeight.FormattingEnabled = true;
        this.cmbFontWeight.Items.AddRange(new object[] {
        "Normal",
        "Semi-Bold"});
        this.cmbFontWeight.Location = new System.Drawing.Point(155, 102);
        this.cmbFontWeight.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.cmbFontWeight.Name = "cmbFontWeight";
        this.cmbFontWeight.Size = new System.Drawing.Size(199, 33);
        this.cmbFontWeight.TabIndex = 5;
        // 
        // lblFontWeight
        // 
        this.lblFontWeight.AutoSize = true;
        this.lblFontWeight.Location = new System.Drawing.Point(5, 107);
        this.lblFontWeight.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblFontWeight.Name = "lblFontWeight";
        this.lblFontWeight.Size = new System.Drawing.Size(129, 25);
        this.lblFontWeight.TabIndex = 4;
        this.lblFontWeight.Text = "Font weight:";
        // 
        // cmbFontSize
        // 
        this.cmbFontSize.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.cmbFontSize.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbFontSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbFontSize.FormattingEnabled = true;
        this.cmbFontSize.Location = new System.Drawing.Point(155, 51);
        this.cmbFontSize.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.cmbFontSize.Name = "cmbFontSize";
        this.cmbFontSize.Size = new System.Drawing.Size(112, 33);
        this.cmbFontSize.TabIndex = 3;
        // 
        // lblFontSize
        // 
        this.lblFontSize.AutoSize = true;
        this.lblFontSize.Location = new System.Drawing.Point(5, 58);
        this.lblFontSize.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblFontSize.Name = "lblFontSize";
        this.lblFontSize.Size = new System.Drawing.Size(106, 25);
        this.lblFontSize.TabIndex = 2;
        this.lblFontSize.Text = "Font size:";
        // 
        // upDownRegionsOpacity
        // 
        this.upDownRegionsOpacity.Location = new System.Drawing.Point(639, 474);
        this.upDownRegionsOpacity.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.upDownRegionsOpacity.Maximum = new decimal(new int[] {
        90,
        0,
        0,
        0});
        this.upDownRegionsOpacity.Minimum = new decimal(new int[] {
        30,
        0,
        0,
        0});
        this.upDownRegionsOpacity.Name = "upDownRegionsOpacity";
        this.upDownRegionsOpacity.Size = new System.Drawing.Size(72, 31);
        this.upDownRegionsOpacity.TabIndex = 17;
        this.upDownRegionsOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.upDownRegionsOpacity.Value = new decimal(new int[] {
        50,
        0,
        0,
        0});
        // 
        // lblRegionNames
        // 
        this.lblRegionNames.AutoSize = true;
        this.lblRegionNames.Location = new System.Drawing.Point(5, 477);
        this.lblRegionNames.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblRegionNames.Name = "lblRegionNames";
        this.lblRegionNames.Size = new System.Drawing.Size(624, 25);
        this.lblRegionNames.TabIndex = 16;
        this.lblRegionNames.Text = "Region name opacity (if regions are configured to be displayed):";
        // 
        // upDownParametersOpacity
        // 
        this.upDownParametersOpacity.Location = new System.Drawing.Point(814, 413);
        this.upDownParametersOpacity.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.upDownParametersOpacity.Maximum = new decimal(new int[] {
        80,
        0,
        0,
        0});
        this.upDownParametersOpacity.Minimum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.upDownParametersOpacity.Name = "upDownParametersOpacity";
        this.upDownParametersOpacity.Size = new System.Drawing.Size(72, 31);
        this.upDownParametersOpacity.TabIndex = 15;
        this.upDownParametersOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.upDownParametersOpacity.Value = new decimal(new int[] {
        15,
        0,
        0,
        0});
        // 
        // lblParametersOpacity
        // 
        this.lblParametersOpacity.AutoSize = true;
        this.lblParametersOpacity.Location = new System.Drawing.Point(5, 416);
        this.lblParametersOpacity.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblParametersOpacity.Name = "lblParametersOpacity";
        this.lblParametersOpacity.Size = new System.Drawing.Size(799, 25);
        this.lblParametersOpacity.TabIndex = 14;
        this.lblParametersOpacity.Text = "Base type name, implemented interface names and parameter list text opacity (%):";
        // 
        // updownCondensedParams
        // 
        this.updownCondensedParams.Location = new System.Drawing.Point(810, 346);
        this.updownCondensedParams.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownCondensedParams.Maximum = new decimal(new int[] {
        30,
        0,
        0,
        0});
        this.updownCondensedParams.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.updownCondensedParams.Name = "updownCondensedParams";
        this.updownCondensedParams.Size = new System.Drawing.Size(72, 31);
        this.updownCondensedParams.TabIndex = 13;
        this.updownCondensedParams.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.updownCondensedParams.Value = new decimal(new int[] {
        20,
        0,
        0,
        0});
        // 
        // updownCondensedFont
        // 
        this.updownCondensedFont.Location = new System.Drawing.Point(714, 294);
        this.updownCondensedFont.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownCondensedFont.Maximum = new decimal(new int[] {
        30,
        0,
        0,
        0});
        this.updownCondensedFont.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.updownCondensedFont.Name = "updownCondensedFont";
        this.updownCondensedFont.Size = new System.Drawing.Size(72, 31);
        this.updownCondensedFont.TabIndex = 11;
        this.updownCondensedFont.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.updownCondensedFont.Value = new decimal(new int[] {
        10,
        0,
        0,
        0});
        // 
        // updownWidenInterfaceImplTitles
        // 
        this.updownWidenInterfaceImplTitles.Location = new System.Drawing.Point(683, 223);
        this.updownWidenInterfaceImplTitles.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownWidenInterfaceImplTitles.Maximum = new decimal(new int[] {
        30,
        0,
        0,
        0});
        this.updownWidenInterfaceImplTitles.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.updownWidenInterfaceImplTitles.Name = "updownWidenInterfaceImplTitles";
        this.updownWidenInterfaceImplTitles.Size = new System.Drawing.Size(72, 31);
        this.updownWidenInterfaceImplTitles.TabIndex = 9;
        this.updownWidenInterfaceImplTitles.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.updownWidenInterfaceImplTitles.Value = new decimal(new int[] {
        10,
        0,
        0,
        0});
        // 
        // updownWidenTypeTitles
        // 
        this.updownWidenTypeTitles.Location = new System.Drawing.Point(783, 171);
        this.updownWidenTypeTitles.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.updownWidenTypeTitles.Maximum = new decimal(new int[] {
        30,
        0,
        0,
        0});
        this.updownWidenTypeTitles.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.updownWidenTypeTitles.Name = "updownWidenTypeTitles";
        this.updownWidenTypeTitles.Size = new System.Drawing.Size(72, 31);
        this.updownWidenTypeTitles.TabIndex = 7;
        this.updownWidenTypeTitles.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.updownWidenTypeTitles.Value = new decimal(new int[] {
        7,
        0,
        0,
        0});
        // 
        // chkCondensedParam
        // 
        this.chkCondensedParam.AutoSize = true;
        this.chkCondensedParam.Location = new System.Drawing.Point(9, 347);
        this.chkCondensedParam.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkCondensedParam.Name = "chkCondensedParam";
        this.chkCondensedParam.Size = new System.Drawing.Size(791, 29);
        this.chkCondensedParam.TabIndex = 12;
        this.chkCondensedParam.Text = "Use a condensed font for parameter lists in function names. Condense by (%):";
        this.chkCondensedParam.UseVisualStyleBackColor = true;
        this.chkCondensedParam.CheckedChanged += new System.EventHandler(this.chkCondensedParam_CheckedChanged);
        // 
        // chkUseCondensed
        // 
        this.chkUseCondensed.AutoSize = true;
        this.chkUseCondensed.Location = new System.Drawing.Point(9, 294);
        this.chkUseCondensed.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkUseCondensed.Name = "chkUseCondensed";
        this.chkUseCondensed.Size = new System.Drawing.Size(695, 29);
        this.chkUseCondensed.TabIndex = 10;
        this.chkUseCondensed.Text = "Use a condensed font for regular member names. Condense by (%):";
        this.chkUseCondensed.UseVisualStyleBackColor = true;
        this.chkUseCondensed.CheckedChanged += new System.EventHandler(this.chkUseCondensed_CheckedChanged);
        // 
        // lblFontFace
        // 
        this.lblFontFace.AutoSize = true;
        this.lblFontFace.Location = new System.Drawing.Point(5, 7);
        this.lblFontFace.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblFontFace.Name = "lblFontFace";
        this.lblFontFace.Size = new System.Drawing.Size(108, 25);
        this.lblFontFace.TabIndex = 0;
        this.lblFontFace.Text = "Font face:";
        // 
        // cmbClassFonts
        // 
        this.cmbClassFonts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
        this.cmbClassFonts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmbClassFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbClassFonts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbClassFonts.FormattingEnabled = true;
        this.cmbClassFonts.Location = new System.Drawing.Point(155, 0);
        this.cmbClassFonts.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.cmbClassFonts.Name = "cmbClassFonts";
        this.cmbClassFonts.Size = new System.Drawing.Size(404, 33);
        this.cmbClassFonts.TabIndex = 1;
        this.cmbClassFonts.Leave += new System.EventHandler(this.cmbClassFonts_Leave);
        // 
        // chkUseWiderFontsInterfaceImpl
        // 
        this.chkUseWiderFontsInterfaceImpl.AutoSize = true;
        this.chkUseWiderFontsInterfaceImpl.Location = new System.Drawing.Point(9, 224);
        this.chkUseWiderFontsInterfaceImpl.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkUseWiderFontsInterfaceImpl.Name = "chkUseWiderFontsInterfaceImpl";
        this.chkUseWiderFontsInterfaceImpl.Size = new System.Drawing.Size(664, 29);
        this.chkUseWiderFontsInterfaceImpl.TabIndex = 8;
        this.chkUseWiderFontsInterfaceImpl.Text = "Use a wider font for implemented interface names. Widen by (%):";
        this.chkUseWiderFontsInterfaceImpl.UseVisualStyleBackColor = true;
        this.chkUseWiderFontsInterfaceImpl.CheckedChanged += new System.EventHandler(this.chkUseWiderFontsInterfaceImpl_CheckedChanged);
        // 
        // chkUseWiderFontsTypes
        // 
        this.chkUseWiderFontsTypes.AutoSize = true;
        this.chkUseWiderFontsTypes.Location = new System.Drawing.Point(9, 172);
        this.chkUseWiderFontsTypes.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkUseWiderFontsTypes.Name = "chkUseWiderFontsTypes";
        this.chkUseWiderFontsTypes.Size = new System.Drawing.Size(764, 29);
        this.chkUseWiderFontsTypes.TabIndex = 6;
        this.chkUseWiderFontsTypes.Text = "Use a wider font for class, interface, enum and struct names. Widen by (%):";
        this.chkUseWiderFontsTypes.UseVisualStyleBackColor = true;
        this.chkUseWiderFontsTypes.CheckedChanged += new System.EventHandler(this.chkUseWiderFontsTypes_CheckedChanged);
        // 
        // chkTagCloudStyleHistory
        // 
        this.chkTagCloudStyleHistory.AutoSize = true;
        this.chkTagCloudStyleHistory.Location = new System.Drawing.Point(9, 597);
        this.chkTagCloudStyleHistory.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkTagCloudStyleHistory.Name = "chkTagCloudStyleHistory";
        this.chkTagCloudStyleHistory.Size = new System.Drawing.Size(738, 29);
        this.chkTagCloudStyleHistory.TabIndex = 19;
        this.chkTagCloudStyleHistory.Text = "Increase history items font size progressively if item count is bigger than:";
        this.chkTagCloudStyleHistory.UseVisualStyleBackColor = true;
        this.chkTagCloudStyleHistory.CheckedChanged += new System.EventHandler(this.chkTagCloudStyleHistory_CheckedChanged);
        // 
        // upDownTagCloudStyleHistoryMinCount
        // 
        this.upDownTagCloudStyleHistoryMinCount.Increment = new decimal(new int[] {
        5,
        0,
        0,
        0});
        this.upDownTagCloudStyleHistoryMinCount.Location = new System.Drawing.Point(757, 596);
        this.upDownTagCloudStyleHistoryMinCount.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.upDownTagCloudStyleHistoryMinCount.Name = "upDownTagCloudStyleHistoryMinCount";
        this.upDownTagCloudStyleHistoryMinCount.Size = new System.Drawing.Size(72, 31);
        this.upDownTagCloudStyleHistoryMinCount.TabIndex = 20;
        this.upDownTagCloudStyleHistoryMinCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.upDownTagCloudStyleHistoryMinCount.Value = new decimal(new int[] {
        30,
        0,
        0,
        0});
        // 
        // TextEffects
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.upDownTagCloudStyleHistoryMinCount);
        this.Controls.Add(this.chkTagCloudStyleHistory);
        this.Controls.Add(this.chkBoldRegions);
        this.Controls.Add(this.cmbFontWeight);
        this.Controls.Add(this.lblFontWeight);
        this.Controls.Add(this.cmbFontSize);
        this.Controls.Add(this.lblFontSize);
        this.Controls.Add(this.upDownRegionsOpacity);
        this.Controls.Add(this.lblRegionNames);
        this.Controls.Add(this.upDownParametersOpacity);
        this.Controls.Add(this.lblParametersOpacity);
        this.Controls.Add(this.updownCondensedParams);
        this.Controls.Add(this.updownCondensedFont);
        this.Controls.Add(this.updownWidenInterfaceImplTitles);
        this.Controls.Add(this.updownWidenTypeTitles);
        this.Controls.Add(this.chkCondensedParam);
        this.Controls.Add(this.chkUseCondensed);
        this.Controls.Add(this.lblFontFace);
        this.Controls.Add(this.cmbClassFonts);
        this.Controls.Add(this.chkUseWiderFontsInterfaceImpl);
        this.Controls.Add(this.chkUseWiderFontsTypes);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "TextEffects";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.TextEffects_Load);
        ((System.ComponentModel.ISupportInitialize)(this.upDownRegionsOpacity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.upDownParametersOpacity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownCondensedParams)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownCondensedFont)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownWidenInterfaceImplTitles)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.updownWidenTypeTitles)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.upDownTagCloudStyleHistoryMinCount)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
