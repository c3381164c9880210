/*
 * Options page that mirrors the CodeMap item display settings into checkboxes and a tooltip delay
 * list. LoadSettings copies each setting into its control. SaveSettings writes the controls back
 * and persists them with one Save call. Both methods log and swallow any exception. The tooltip
 * checkbox enables or disables the delay label, the delay list and the doc-comments checkbox, both
 * at load time and through its CheckedChanged handler, and once Load fires the delay label and
 * list are aligned as one row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class ItemDataSettingsPage
   : OptionsPageBase {

    #region Members

    IContainer components;
    CheckBox chkShowRetType;
    CheckBox chkAlwaysShowTooltipsForTrimmedNames;
    CheckBox chkShowTooltips;
    ComboBox cmbTooltipDelay;
    Label lblTooltipDelay;
    CheckBox chkShowDocComments;
    CheckBox chkPrefixRegions;
    CheckBox chkShowImplemInterfaceNames;
    CheckBox chkShowSupertypeName;
    CheckBox chkDistinguishPublic;
    CheckBox chkShowParameters;
    CheckBox chkMemberContainerImages;

    #endregion

    #region Construction

    public ItemDataSettingsPage() : base("Item Data") {
        InitializeComponent();
        // Registers these controls in the base page's searchable list.
        GetSearchableControls().AddRange(
           new List<Control> {
               chkMemberContainerImages,
               chkDistinguishPublic,
               chkShowSupertypeName,
               chkShowImplemInterfaceNames,
               chkShowParameters,
               chkShowRetType,
               chkPrefixRegions,
               chkShowTooltips,
               lblTooltipDelay,
               chkAlwaysShowTooltipsForTrimmedNames,
               chkShowDocComments
           }
       );
    }

    #endregion

    #region Codemap

    /// <summary>
    /// Runs on Load, after the designer has built the controls, so the row is laid out with the
    /// final control sizes.
    /// </summary>
    void LateInit(
       object sender,
       EventArgs e
   ) {
        // Only the label and the delay list form this row, so the remaining slots are passed as
        // null.
        AlignRow(
           lblTooltipDelay,
           cmbTooltipDelay,
           null,
           null,
           null
       );
    }

    /// <summary>
    ///     Configure UI controls
    /// </summary>
    public override void LoadSettings() {
        try {
            // Load Content from settings
            chkMemberContainerImages.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_UseContainerImages;
            chkDistinguishPublic.Checked
               = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_UseNonDimmedImageForPublicMembers;
            chkPrefixRegions.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_DiezRegions;
            chkShowSupertypeName.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowSupertypeName;
            chkShowImplemInterfaceNames.Checked
               = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowImplementedInterfaceNames;
            chkShowParameters.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowParameters;
            chkShowRetType.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowRetType;
            chkShowTooltips.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowTooltips;
            // The delay is written as its decimal string so it lines up with the list's string
            // items, so a stored 750 becomes "750".
            cmbTooltipDelay.Text = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ToolTipDelay.ToString();

            chkShowDocComments.Checked = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowDocComments;

            // Assigning Checked raises CheckedChanged only when the value changes, so a box that
            // was already unchecked would not disable its dependents through the handler; this
            // covers that case.
            if (!chkShowTooltips.Checked) {
                lblTooltipDelay.Enabled = cmbTooltipDelay.Enabled = chkShowDocComments.Enabled = false;
            }

            chkAlwaysShowTooltipsForTrimmedNames.Checked
               = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_AlwaysShowTooltipsForTrimmedNames;
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }


    /// <summary>
    ///     Write UI back to settings
    /// </summary>
    public override void SaveSettings() {
        try {
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowSupertypeName = chkShowSupertypeName.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowImplementedInterfaceNames
               = chkShowImplemInterfaceNames.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_UseContainerImages = chkMemberContainerImages.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_UseNonDimmedImageForPublicMembers
               = chkDistinguishPublic.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_DiezRegions = chkPrefixRegions.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowParameters = chkShowParameters.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowRetType = chkShowRetType.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowTooltips = chkShowTooltips.Checked;
            // Starts at 0 so that a failed conversion, from empty or non-numeric text, leaves a
            // value outside the allowed set.
            int tDelay = 0;
            try {
                tDelay = Convert.ToInt32(cmbTooltipDelay.Text);
            } catch {
            }
            // Only the delays offered by the list are stored: "1500" saves 1500, while a 0 from a
            // failed parse keeps the previous setting.
            if (new[] {
               250,
               500,
               750,
               1000,
               1500,
               2000,
               2500,
               5000
            }.Contains(tDelay)) {
                SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ToolTipDelay = tDelay;
            }
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_ShowDocComments = chkShowDocComments.Checked;
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.CM_AlwaysShowTooltipsForTrimmedNames
               = chkAlwaysShowTooltipsForTrimmedNames.Checked;
            // Persists every assignment above at once; an exception earlier in the block skips
            // this call and is only logged.
            SyvoRix.CodeSMART.Features.CodeMap.Settings.Default.Save();
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }

    void OnToolTipsEnabledChanged(
       object sender,
       EventArgs e
   ) {
        // One chained assignment keeps the delay label, the delay list and the doc-comments
        // checkbox enabled exactly when tooltips are on.
        lblTooltipDelay.Enabled = cmbTooltipDelay.Enabled = chkShowDocComments.Enabled = chkShowTooltips.Checked;
    }

    #endregion

    #region Designer

    protected override void Dispose(
       bool disposing
   ) {
        // Disposes the designer container only on explicit disposal, not from a finalizer, and
        // only when one exists.
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls at fixed positions on a 1000 by 700 page scaled by DPI, and wires the
    /// tooltip CheckedChanged handler and the Load handler that runs LateInit.
    /// </summary>
    void InitializeComponent() {
        chkShowRetType = new CheckBox();
        chkAlwaysShowTooltipsForTrimmedNames = new CheckBox();
        chkShowTooltips = new CheckBox();
        cmbTooltipDelay = new ComboBox();
        lblTooltipDelay = new Label();
        chkShowDocComments = new CheckBox();
        chkPrefixRegions = new CheckBox();
        chkShowImplemInterfaceNames = new CheckBox();
        chkShowSupertypeName = new CheckBox();
        chkDistinguishPublic = new CheckBox();
        chkShowParameters = new CheckBox();
        chkMemberContainerImages = new CheckBox();
        SuspendLayout();
        //
        // chkShowRetType
        //
        chkShowRetType.AutoSize = true;
        chkShowRetType.Location = new Point(9, 265);
        chkShowRetType.Margin = new Padding(5, 7, 5, 7);
        chkShowRetType.Name = "chkShowRetType";
        chkShowRetType.Size = new Size(362, 29);
        chkShowRetType.TabIndex = 5;
        chkShowRetType.Text = "Display return type (for functions)";
        chkShowRetType.UseVisualStyleBackColor = true;
        //
        // chkAlwaysShowTooltipsForTrimmedNames
        //
        chkAlwaysShowTooltipsForTrimmedNames.AutoSize = true;
        chkAlwaysShowTooltipsForTrimmedNames.Location = new Point(9, 516);
        chkAlwaysShowTooltipsForTrimmedNames.Margin = new Padding(5, 7, 5, 7);
        chkAlwaysShowTooltipsForTrimmedNames.Name = "chkAlwaysShowTooltipsForTrimmedNames";
        chkAlwaysShowTooltipsForTrimmedNames.Size = new Size(704, 29);
        chkAlwaysShowTooltipsForTrimmedNames.TabIndex = 11;
        chkAlwaysShowTooltipsForTrimmedNames.Text = "Always display tooltips for items whose name does not fit horizontally";
        chkAlwaysShowTooltipsForTrimmedNames.UseVisualStyleBackColor = true;
        //
        // chkShowTooltips
        //
        chkShowTooltips.AutoSize = true;
        chkShowTooltips.Location = new Point(9, 427);
        chkShowTooltips.Margin = new Padding(5, 7, 5, 7);
        chkShowTooltips.Name = "chkShowTooltips";
        chkShowTooltips.Size = new Size(190, 29);
        chkShowTooltips.TabIndex = 7;
        chkShowTooltips.Text = "Display tooltips";
        chkShowTooltips.UseVisualStyleBackColor = true;
        chkShowTooltips.CheckedChanged += OnToolTipsEnabledChanged;
        //
        // cmbTooltipDelay
        //
        cmbTooltipDelay.AutoCompleteMode = AutoCompleteMode.Append;
        cmbTooltipDelay.AutoCompleteSource = AutoCompleteSource.ListItems;
        cmbTooltipDelay.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbTooltipDelay.FlatStyle = FlatStyle.Flat;
        cmbTooltipDelay.FormattingEnabled = true;
        cmbTooltipDelay.Items.AddRange(
           new object[] {
               "250",
               "500",
               "750",
               "1000",
               "1500",
               "2000",
               "2500",
               "5000"
           }
       );
        cmbTooltipDelay.Location = new Point(265, 465);
        cmbTooltipDelay.Margin = new Padding(5, 7, 5, 7);
        cmbTooltipDelay.Name = "cmbTooltipDelay";
        cmbTooltipDelay.Size = new Size(176, 33);
        cmbTooltipDelay.TabIndex = 9;
        //
        // lblTooltipDelay
        //
        lblTooltipDelay.AutoSize = true;
        lblTooltipDelay.Location = new Point(41, 471);
        lblTooltipDelay.Margin = new Padding(5, 0, 5, 0);
        lblTooltipDelay.Name = "lblTooltipDelay";
        lblTooltipDelay.Size = new Size(189, 25);
        lblTooltipDelay.TabIndex = 8;
        lblTooltipDelay.Text = "Tooltip delay (ms):";
        //
        // chkShowDocComments
        //
        chkShowDocComments.AutoSize = true;
        chkShowDocComments.Location = new Point(564, 471);
        chkShowDocComments.Margin = new Padding(5, 7, 5, 7);
        chkShowDocComments.Name = "chkShowDocComments";
        chkShowDocComments.Size = new Size(384, 29);
        chkShowDocComments.TabIndex = 10;
        chkShowDocComments.Text = "Display XML documentation (if any)";
        chkShowDocComments.UseVisualStyleBackColor = true;
        chkShowDocComments.Visible = false;
        //
        // chkPrefixRegions
        //
        chkPrefixRegions.AutoSize = true;
        chkPrefixRegions.Location = new Point(9, 351);
        chkPrefixRegions.Margin = new Padding(5, 7, 5, 7);
        chkPrefixRegions.Name = "chkPrefixRegions";
        chkPrefixRegions.Size = new Size(861, 29);
        chkPrefixRegions.TabIndex = 6;
        chkPrefixRegions.Text = "Prefix region names with '#' (if regions are configured to be displayed, see 'Optionals')";
        chkPrefixRegions.UseVisualStyleBackColor = true;
        //
        // chkShowImplemInterfaceNames
        //
        chkShowImplemInterfaceNames.AutoSize = true;
        chkShowImplemInterfaceNames.Location = new Point(9, 175);
        chkShowImplemInterfaceNames.Margin = new Padding(5, 7, 5, 7);
        chkShowImplemInterfaceNames.Name = "chkShowImplemInterfaceNames";
        chkShowImplemInterfaceNames.Size = new Size(446, 29);
        chkShowImplemInterfaceNames.TabIndex = 3;
        chkShowImplemInterfaceNames.Text = "Display implemented interfaces (for types)";
        chkShowImplemInterfaceNames.UseVisualStyleBackColor = true;
        //
        // chkShowSupertypeName
        //
        chkShowSupertypeName.AutoSize = true;
        chkShowSupertypeName.Location = new Point(9, 129);
        chkShowSupertypeName.Margin = new Padding(5, 7, 5, 7);
        chkShowSupertypeName.Name = "chkShowSupertypeName";
        chkShowSupertypeName.Size = new Size(377, 29);
        chkShowSupertypeName.TabIndex = 2;
        chkShowSupertypeName.Text = "Display base type name (for types)";
        chkShowSupertypeName.UseVisualStyleBackColor = true;
        //
        // chkDistinguishPublic
        //
        chkDistinguishPublic.AutoSize = true;
        chkDistinguishPublic.Location = new Point(9, 52);
        chkDistinguishPublic.Margin = new Padding(5, 7, 5, 7);
        chkDistinguishPublic.Name = "chkDistinguishPublic";
        chkDistinguishPublic.Size = new Size(686, 29);
        chkDistinguishPublic.TabIndex = 1;
        chkDistinguishPublic.Text = "Use fully opaque images for public functions, properties, events etc";
        chkDistinguishPublic.UseVisualStyleBackColor = true;
        //
        // chkShowParameters
        //
        chkShowParameters.AutoSize = true;
        chkShowParameters.Location = new Point(9, 220);
        chkShowParameters.Margin = new Padding(5, 7, 5, 7);
        chkShowParameters.Name = "chkShowParameters";
        chkShowParameters.Size = new Size(389, 29);
        chkShowParameters.TabIndex = 4;
        chkShowParameters.Text = "Display parameter list (for functions)";
        chkShowParameters.UseVisualStyleBackColor = true;
        //
        // chkMemberContainerImages
        //
        chkMemberContainerImages.AutoSize = true;
        chkMemberContainerImages.Location = new Point(9, 7);
        chkMemberContainerImages.Margin = new Padding(5, 7, 5, 7);
        chkMemberContainerImages.Name = "chkDisplayContainerImages";
        chkMemberContainerImages.Size = new Size(558, 29);
        chkMemberContainerImages.TabIndex = 0;
        chkMemberContainerImages.Text = "Display images for classes, interfaces, enums, structs";
        chkMemberContainerImages.UseVisualStyleBackColor = true;
        //
        // ItemDataSettingsPage
        //
        AutoScaleDimensions = new SizeF(192f, 192f);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(chkShowRetType);
        Controls.Add(chkAlwaysShowTooltipsForTrimmedNames);
        Controls.Add(chkShowTooltips);
        Controls.Add(cmbTooltipDelay);
        Controls.Add(lblTooltipDelay);
        Controls.Add(chkShowDocComments);
        Controls.Add(chkPrefixRegions);
        Controls.Add(chkShowImplemInterfaceNames);
        Controls.Add(chkShowSupertypeName);
        Controls.Add(chkDistinguishPublic);
        Controls.Add(chkShowParameters);
        Controls.Add(chkMemberContainerImages);
        Margin = new Padding(5, 7, 5, 7);
        MaximumSize = new Size(1000, 700);
        MinimumSize = new Size(1000, 700);
        Name = "ItemData";
        Size = new Size(1000, 700);
        Load += LateInit;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
