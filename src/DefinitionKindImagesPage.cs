/*
 * An options page with a single checkbox that mirrors the EVE_ShowDefinitionKindImages setting.
 * LoadSettings copies the stored value into the box, and SaveSettings writes it back and persists
 * it. The constructor builds the controls before registering the checkbox as searchable. Both
 * settings methods log any exception instead of letting it escape.
 */
using SyvoRix.CodeSMART.Features.EVE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#region sealed class DefinitionKindImagesPage : OptionsPageBase
internal sealed class DefinitionKindImagesPage : OptionsPageBase
{
    /// <summary>
    /// Stays null, because InitializeComponent never assigns it, so Dispose skips the first branch.
    /// </summary>
    private IContainer components;
    private CheckBox chkShowImages;

    ///////////////////////////////////////////////////////////////////////
    public DefinitionKindImagesPage() : base("Definition Kind Images")
    {
        // Must run before the registration below, which would otherwise add a still-null field to
        // the searchable list.
        InitializeComponent();

        // Only chkShowImages is handed to the base page's searchable list.
        GetSearchableControls().AddRange(new List<Control>() { 
            chkShowImages 
        });
    }

    ///////////////////////////////////////////////////////////////////////
    private void OnLoad(object sender, EventArgs e) { }

    ///////////////////////////////////////////////////////////////////////
    public override void LoadSettings()
    {
        try
        {
            chkShowImages.Checked = Settings.Default.EVE_ShowDefinitionKindImages;
        }
        catch (Exception ex) { DebugLog.LogException(ex); }
    }

    ///////////////////////////////////////////////////////////////////////
    public override void SaveSettings()
    {
        try
        {
            Settings.Default.EVE_ShowDefinitionKindImages = chkShowImages.Checked;
            // Without this call the new value would live only in memory for the current session.
            Settings.Default.Save();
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
        this.chkShowImages = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // chkShowImages
        // 
        this.chkShowImages.AutoSize = true;
        this.chkShowImages.Location = new System.Drawing.Point(9, 7);
        this.chkShowImages.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.chkShowImages.Name = "chkShowImages";
        this.chkShowImages.Size = new System.Drawing.Size(729, 29);
        this.chkShowImages.TabIndex = 0;
        this.chkShowImages.Text = "Add kind image (class, struct, function, property etc) to the left of definition" +
" lines";
        this.chkShowImages.UseVisualStyleBackColor = true;
        // 
        // DefinitionKindImages
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.chkShowImages);
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "DefinitionKindImages";
        this.Size = new System.Drawing.Size(1000, 700);
        this.Load += new System.EventHandler(this.OnLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
#endregion
