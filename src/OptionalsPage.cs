/*
 * An options page for CodeMap display choices. It has a three-entry drop-down for variables,
 * constants and enum items, plus checkboxes for API declares, regions, interface grouping, the
 * global shortcuts container and its automatic expansion. LoadSettings copies the CM_ settings
 * into the controls, and SaveSettings writes them back and persists them; both log failures. The
 * expand checkbox is enabled only while the container checkbox is ticked, a link kept both at load
 * time and through the CheckedChanged handler.
 */
using SyvoRix.CodeSMART.Features.CodeMap;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;
using System.ComponentModel.Design;

#region sealed class OptionalsPage : OptionsPageBase
internal sealed class OptionalsPage : OptionsPageBase
{
    /// <summary>
    /// Never assigned by InitializeComponent, so it stays null and Dispose skips it.
    /// </summary>
    private IContainer components;

    private CheckBox chkShowApiDeclares;
    private CheckBox chkExpandGSS;
    private CheckBox chkShowRegions;
    private CheckBox chkEnableGlobalShortcuts;
    private ComboBox cmbVarsConstsAndEnumItems;
    private Label lblVarsConstsAndEnumItems;
    private CheckBox chkShowInterfaces;

    ///////////////////////////////////////////////////////////////////////
    public OptionalsPage() : base("Optionals")
    {
        InitializeComponent();

        // Only four controls are searchable; chkShowApiDeclares, chkShowInterfaces and the
        // drop-down are left out.
        GetSearchableControls().AddRange(new List<Control>() { 
            lblVarsConstsAndEnumItems,
            chkShowRegions,
            chkEnableGlobalShortcuts,
            chkExpandGSS
        });
    }

    ///////////////////////////////////////////////////////////////////////
    private void OnLoad(object sender, EventArgs e) 
    {
        // Runs on Load, after the designer layout exists, to line the label up with its drop-down.
        AlignRow(lblVarsConstsAndEnumItems, cmbVarsConstsAndEnumItems, null, null, null);
    }

    ///////////////////////////////////////////////////////////////////////
    public override void LoadSettings()
    {
        try
        {
            // The stored integer is used directly as the list index, following the Items order: 0
            // is never, 1 is only if public, 2 is always. An index outside that range throws, and
            // the catch then skips every assignment after this one.
            cmbVarsConstsAndEnumItems.SelectedIndex = Settings.Default.CM_ShowVarsConstsAndEnumItems;
            chkShowApiDeclares.Checked = Settings.Default.CM_ShowApiDeclares;
            chkShowRegions.Checked = Settings.Default.CM_ShowRegions;
            chkShowInterfaces.Checked = Settings.Default.CM_ShowInterfaces;
            chkEnableGlobalShortcuts.Checked = Settings.Default.CM_WorkbenchVisible;
            chkExpandGSS.Checked = Settings.Default.CM_GlobalSolutionShortcutsExpanded;
            // Set explicitly because assigning Checked fires CheckedChanged only when the value
            // changes. If both the stored value and the box are unticked, the handler would not
            // run, and the expand box would keep its default enabled state.
            chkExpandGSS.Enabled = chkEnableGlobalShortcuts.Checked;
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    public override void SaveSettings()
    {
        try
        {
            // Saves the index itself, so reordering the Items would change what already-stored
            // numbers mean.
            Settings.Default.CM_ShowVarsConstsAndEnumItems = cmbVarsConstsAndEnumItems.SelectedIndex;
            Settings.Default.CM_ShowApiDeclares = chkShowApiDeclares.Checked;
            Settings.Default.CM_ShowRegions = chkShowRegions.Checked;
            Settings.Default.CM_ShowInterfaces = chkShowInterfaces.Checked;
            Settings.Default.CM_WorkbenchVisible = chkEnableGlobalShortcuts.Checked;
            // Saved even while the box is disabled, so the stored choice survives switching the
            // container off.
            Settings.Default.CM_GlobalSolutionShortcutsExpanded = chkExpandGSS.Checked;
            Settings.Default.Save();
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    private void chkEnableGlobalShortcuts_CheckedChanged(object sender, System.EventArgs e)
    {
        chkExpandGSS.Enabled = chkEnableGlobalShortcuts.Checked;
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
        this.chkShowApiDeclares = new System.Windows.Forms.CheckBox();
        this.chkExpandGSS = new System.Windows.Forms.CheckBox();
        this.chkShowRegions = new System.Windows.Forms.CheckBox();
        this.chkEnableGlobalShortcuts = new System.Windows.Forms.CheckBox();
        this.cmbVarsConstsAndEnumItems = new System.Windows.Forms.ComboBox();
        this.lblVarsConstsAndEnumItems = new System.Windows.Forms.Label();
        this.chkShowInterfaces = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // chkShowApiDeclares
        // 
        this.chkShowApiDeclares.AutoSize = true;
        this.chkShowApiDeclares.Location = new System.Drawing.Point(9, 57);
        this.chkShowApiDeclares.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkShowApiDeclares.Name = "chkShowApiDeclares";
        this.chkShowApiDeclares.Size = new System.Drawing.Size(224, 29);
        this.chkShowApiDeclares.TabIndex = 2;
        this.chkShowApiDeclares.Text = "Show API declares";
        this.chkShowApiDeclares.UseVisualStyleBackColor = true;
        // 
        // chkExpandGSS
        // 
        this.chkExpandGSS.AutoSize = true;
        this.chkExpandGSS.Location = new System.Drawing.Point(39, 316);
        this.chkExpandGSS.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkExpandGSS.Name = "chkExpandGSS";
        this.chkExpandGSS.Size = new System.Drawing.Size(742, 29);
        this.chkExpandGSS.TabIndex = 6;
        this.chkExpandGSS.Text = "Automatically expand \'Global Solution Shortcuts\' when loading CodeMAP";
        this.chkExpandGSS.UseVisualStyleBackColor = true;
        // 
        // chkShowRegions
        // 
        this.chkShowRegions.AutoSize = true;
        this.chkShowRegions.Location = new System.Drawing.Point(9, 137);
        this.chkShowRegions.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkShowRegions.Name = "chkShowRegions";
        this.chkShowRegions.Size = new System.Drawing.Size(352, 29);
        this.chkShowRegions.TabIndex = 3;
        this.chkShowRegions.Text = "Show regions (when non-empty)";
        this.chkShowRegions.UseVisualStyleBackColor = true;
        // 
        // chkEnableGlobalShortcuts
        // 
        this.chkEnableGlobalShortcuts.AutoSize = true;
        this.chkEnableGlobalShortcuts.Location = new System.Drawing.Point(9, 271);
        this.chkEnableGlobalShortcuts.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkEnableGlobalShortcuts.Name = "chkEnableGlobalShortcuts";
        this.chkEnableGlobalShortcuts.Size = new System.Drawing.Size(485, 29);
        this.chkEnableGlobalShortcuts.TabIndex = 5;
        this.chkEnableGlobalShortcuts.Text = "Show the \'Global Solution Shortcuts\' container";
        this.chkEnableGlobalShortcuts.UseVisualStyleBackColor = true;
        this.chkEnableGlobalShortcuts.CheckedChanged += new System.EventHandler(this.chkEnableGlobalShortcuts_CheckedChanged);
        // 
        // cmbVarsConstsAndEnumItems
        // 
        this.cmbVarsConstsAndEnumItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbVarsConstsAndEnumItems.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmbVarsConstsAndEnumItems.FormattingEnabled = true;
        this.cmbVarsConstsAndEnumItems.Items.AddRange(new object[] {
        "never",
        "only if public",
        "always"});
        this.cmbVarsConstsAndEnumItems.Location = new System.Drawing.Point(459, 0);
        this.cmbVarsConstsAndEnumItems.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.cmbVarsConstsAndEnumItems.Name = "cmbVarsConstsAndEnumItems";
        this.cmbVarsConstsAndEnumItems.Size = new System.Drawing.Size(225, 33);
        this.cmbVarsConstsAndEnumItems.TabIndex = 1;
        // 
        // lblVarsConstsAndEnumItems
        // 
        this.lblVarsConstsAndEnumItems.AutoSize = true;
        this.lblVarsConstsAndEnumItems.Location = new System.Drawing.Point(5, 7);
        this.lblVarsConstsAndEnumItems.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblVarsConstsAndEnumItems.Name = "lblVarsConstsAndEnumItems";
        this.lblVarsConstsAndEnumItems.Size = new System.Drawing.Size(391, 25);
        this.lblVarsConstsAndEnumItems.TabIndex = 0;
        this.lblVarsConstsAndEnumItems.Text = "Show variables, constants, enum items:";
        // 
        // chkShowInterfaces
        // 
        this.chkShowInterfaces.AutoSize = true;
        this.chkShowInterfaces.Location = new System.Drawing.Point(9, 183);
        this.chkShowInterfaces.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.chkShowInterfaces.Name = "chkShowInterfaces";
        this.chkShowInterfaces.Size = new System.Drawing.Size(562, 29);
        this.chkShowInterfaces.TabIndex = 4;
        this.chkShowInterfaces.Text = "Group members that belong to implemented interfaces";
        this.chkShowInterfaces.UseVisualStyleBackColor = true;
        // 
        // Optionals
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkShowApiDeclares);
        this.Controls.Add(this.chkExpandGSS);
        this.Controls.Add(this.chkShowRegions);
        this.Controls.Add(this.chkEnableGlobalShortcuts);
        this.Controls.Add(this.cmbVarsConstsAndEnumItems);
        this.Controls.Add(this.lblVarsConstsAndEnumItems);
        this.Controls.Add(this.chkShowInterfaces);
        this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "Optionals";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OnLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
#endregion
