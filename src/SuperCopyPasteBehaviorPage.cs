/*
 * Options page with four check boxes for the copy-paste popup. LoadSettings copies four
 * Settings.Default values into the boxes, and SaveSettings copies them back and saves. The
 * expand-at-copy box is enabled only while the show-at-copy box is checked, updated whenever that
 * box's Checked value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.SuperCopyPaste;

internal sealed class SuperCopyPasteBehaviorPage : OptionsPageBase
{
    private IContainer components;
    private CheckBox chkShowAtCopyCut;
    private CheckBox chkExpandHistoryAtPaste;
    private CheckBox chkExpandHistoryAtCopyCut;

    private CheckBox chkUpdateCurrentBufferWIthLastHistory;
    public SuperCopyPasteBehaviorPage()
        : base("Behavior")
    {
        InitializeComponent();
        // Registers the four boxes in the base page's searchable control list.
        GetSearchableControls().AddRange(new List<Control> { chkExpandHistoryAtPaste, chkShowAtCopyCut, chkExpandHistoryAtCopyCut, chkUpdateCurrentBufferWIthLastHistory }
        );
    }

    private void Behavior_Load(object sender, EventArgs e)
    {
    }

    public override void LoadSettings()
    {
        chkExpandHistoryAtPaste.Checked = Settings.Default.SCP_ShowHistoryExpandedAtPaste;
        chkShowAtCopyCut.Checked = Settings.Default.SCP_ShowAtCopy;
        chkExpandHistoryAtCopyCut.Checked = Settings.Default.SCP_ShowHistoryExpandedAtCopy;
        chkUpdateCurrentBufferWIthLastHistory.Checked = Settings.Default.SCP_UpdateCurrentBufferWIthLastHistory;
    }

    public override void SaveSettings()
    {
        Settings.Default.SCP_ShowHistoryExpandedAtPaste = chkExpandHistoryAtPaste.Checked;
        Settings.Default.SCP_ShowAtCopy = chkShowAtCopyCut.Checked;
        Settings.Default.SCP_ShowHistoryExpandedAtCopy = chkExpandHistoryAtCopyCut.Checked;
        Settings.Default.SCP_UpdateCurrentBufferWIthLastHistory = chkUpdateCurrentBufferWIthLastHistory.Checked;
        Settings.Default.Save();
    }

    private void ChkShowAtCopyCut_CheckedChanged(object sender, EventArgs e)
    {
        // Fires for changes made by the user and by LoadSettings alike.
        chkExpandHistoryAtCopyCut.Enabled = chkShowAtCopyCut.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) 
            components.Dispose();
        
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: scaling is by DPI against a 192 DPI design base, and equal minimum and
    /// maximum sizes fix the page at 1000 by 700.
    /// </summary>
    private void InitializeComponent()
    {
        chkShowAtCopyCut = new CheckBox();
        chkExpandHistoryAtPaste = new CheckBox();
        chkExpandHistoryAtCopyCut = new CheckBox();
        chkUpdateCurrentBufferWIthLastHistory = new CheckBox();
        SuspendLayout();
        // 
        // chkShowAtCopyCut
        // 
        chkShowAtCopyCut.AutoSize = true;
        chkShowAtCopyCut.Location = new System.Drawing.Point(9, 52);
        chkShowAtCopyCut.Margin = new Padding(5);
        chkShowAtCopyCut.Name = "chkShowAtCopyCut";
        chkShowAtCopyCut.Size = new System.Drawing.Size(703, 29);
        chkShowAtCopyCut.TabIndex = 1;
        chkShowAtCopyCut.Text = "Also display the Super Copy-Paste popup at copy and cut operations";
        chkShowAtCopyCut.UseVisualStyleBackColor = true;
        chkShowAtCopyCut.CheckedChanged += new EventHandler(ChkShowAtCopyCut_CheckedChanged);
        // 
        // chkExpandHistoryAtPaste
        // 
        chkExpandHistoryAtPaste.AutoSize = true;
        chkExpandHistoryAtPaste.Location = new System.Drawing.Point(9, 7);
        chkExpandHistoryAtPaste.Margin = new Padding(5);
        chkExpandHistoryAtPaste.Name = "chkExpandHistoryAtPaste";
        chkExpandHistoryAtPaste.Size = new System.Drawing.Size(868, 29);
        chkExpandHistoryAtPaste.TabIndex = 0;
        chkExpandHistoryAtPaste.Text = "Expand history when displaying the Super Copy-Paste popup at paste operations";
        chkExpandHistoryAtPaste.UseVisualStyleBackColor = true;
        // 
        // chkExpandHistoryAtCopyCut
        // 
        chkExpandHistoryAtCopyCut.AutoSize = true;
        chkExpandHistoryAtCopyCut.Location = new System.Drawing.Point(43, 97);
        chkExpandHistoryAtCopyCut.Margin = new Padding(5);
        chkExpandHistoryAtCopyCut.Name = "chkExpandHistoryAtCopyCut";
        chkExpandHistoryAtCopyCut.Size = new System.Drawing.Size(757, 29);
        chkExpandHistoryAtCopyCut.TabIndex = 2;
        chkExpandHistoryAtCopyCut.Text = "Expand history when displaying the popup at copy and cut operations";
        chkExpandHistoryAtCopyCut.UseVisualStyleBackColor = true;
        // 
        // chkUpdateCurrentBufferWIthLastHistory
        // 
        chkUpdateCurrentBufferWIthLastHistory.AutoSize = true;
        chkUpdateCurrentBufferWIthLastHistory.Location = new System.Drawing.Point(9, 173);
        chkUpdateCurrentBufferWIthLastHistory.Margin = new Padding(5);
        chkUpdateCurrentBufferWIthLastHistory.Name = "chkUpdateCurrentBufferWIthLastHistory";
        chkUpdateCurrentBufferWIthLastHistory.Size = new System.Drawing.Size(763, 29);
        chkUpdateCurrentBufferWIthLastHistory.TabIndex = 3;
        chkUpdateCurrentBufferWIthLastHistory.Text = "When inserting an item from history, make that item the current paste buffer";
        chkUpdateCurrentBufferWIthLastHistory.UseVisualStyleBackColor = true;

        AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(chkUpdateCurrentBufferWIthLastHistory);
        Controls.Add(chkExpandHistoryAtCopyCut);
        Controls.Add(chkShowAtCopyCut);
        Controls.Add(chkExpandHistoryAtPaste);
        Margin = new Padding(4);
        MaximumSize = new System.Drawing.Size(1000, 700);
        MinimumSize = new System.Drawing.Size(1000, 700);
        Name = "Behavior";
        Size = new System.Drawing.Size(1000, 700);
        Load += new EventHandler(Behavior_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
