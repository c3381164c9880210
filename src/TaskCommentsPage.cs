/*
 * An options page whose three checkboxes mirror the XComments settings XC_ToDo, XC_Hack and
 * XC_Undone. LoadSettings copies the settings into the boxes, and SaveSettings writes them back
 * and persists them with Save; both log and swallow exceptions. A note label points users to Fonts
 * and Colors for the colors, which this page does not edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class TaskCommentsPage : OptionsPageBase {
    private System.ComponentModel.IContainer components;
    private CheckBox chkHighlightUndone;
    private CheckBox chkHighlightHack;
    private CheckBox chkHighlightTodo;
    private Label lblNoteColors;

    public TaskCommentsPage()
        : base("Task Comments") {
        InitializeComponent();
        // These checkboxes are handed to the base page for the options search.
        GetSearchableControls().AddRange(new List<Control> {
                                                         chkHighlightTodo,
                                                         chkHighlightHack,
                                                         chkHighlightUndone
                                                     });
    }

    public override void LoadSettings() {
        try {
            // Highlight Task Comments
            chkHighlightTodo.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_ToDo;
            chkHighlightHack.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_Hack;
            chkHighlightUndone.Checked = SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_Undone;
        } catch (Exception e) {
            DebugLog.LogException(e);
        }
    }

    public override void SaveSettings() {
        try {
            // Highlight Task Comments
            SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_ToDo = chkHighlightTodo.Checked;
            SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_Hack = chkHighlightHack.Checked;
            SyvoRix.CodeSMART.Features.XComments.Settings.Default.XC_Undone = chkHighlightUndone.Checked;
            SyvoRix.CodeSMART.Features.XComments.Settings.Default.Save();
        } catch (Exception e) {
            DebugLog.LogException(e);
        }
    }
    /// <summary>
    /// Disposes the designer container when there is one, then lets the base dispose the controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The checkboxes stack at y 6, 52 and 98 with tab order 0 to 2 from top to bottom. Equal
    /// minimum and maximum sizes fix the page at 1000 by 700. The AutoScaleDimensions of 192 with
    /// Dpi mode scale this layout from 192 DPI to the display's DPI.
    /// </summary>
    private void InitializeComponent() {
        this.chkHighlightUndone = new System.Windows.Forms.CheckBox();
        this.chkHighlightHack = new System.Windows.Forms.CheckBox();
        this.chkHighlightTodo = new System.Windows.Forms.CheckBox();
        this.lblNoteColors = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // chkHighlightUndone
        // 
        this.chkHighlightUndone.AutoSize = true;
        this.chkHighlightUndone.Location = new System.Drawing.Point(10, 98);
        this.chkHighlightUndone.Margin = new System.Windows.Forms.Padding(6);
        this.chkHighlightUndone.Name = "chkHighlightUndone";
        this.chkHighlightUndone.Size = new System.Drawing.Size(374, 29);
        this.chkHighlightUndone.TabIndex = 2;
        this.chkHighlightUndone.Text = "Highlight UNDONE task comments";
        this.chkHighlightUndone.UseVisualStyleBackColor = true;
        // 
        // chkHighlightHack
        // 
        this.chkHighlightHack.AutoSize = true;
        this.chkHighlightHack.Location = new System.Drawing.Point(10, 52);
        this.chkHighlightHack.Margin = new System.Windows.Forms.Padding(6);
        this.chkHighlightHack.Name = "chkHighlightHack";
        this.chkHighlightHack.Size = new System.Drawing.Size(342, 29);
        this.chkHighlightHack.TabIndex = 1;
        this.chkHighlightHack.Text = "Highlight HACK task comments";
        this.chkHighlightHack.UseVisualStyleBackColor = true;
        // 
        // chkHighlightTodo
        // 
        this.chkHighlightTodo.AutoSize = true;
        this.chkHighlightTodo.Location = new System.Drawing.Point(10, 6);
        this.chkHighlightTodo.Margin = new System.Windows.Forms.Padding(6);
        this.chkHighlightTodo.Name = "chkHighlightTodo";
        this.chkHighlightTodo.Size = new System.Drawing.Size(344, 29);
        this.chkHighlightTodo.TabIndex = 0;
        this.chkHighlightTodo.Text = "Highlight TODO task comments";
        this.chkHighlightTodo.UseVisualStyleBackColor = true;
        // 
        // lblNoteColors
        // 
        this.lblNoteColors.Location = new System.Drawing.Point(6, 163);
        this.lblNoteColors.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.lblNoteColors.Name = "lblNoteColors";
        this.lblNoteColors.Size = new System.Drawing.Size(990, 122);
        this.lblNoteColors.TabIndex = 13;
        this.lblNoteColors.Text = "Note: Colors can only be changed in the Visual Studio \"Options\" dialog, \"Environm" +
            "ent / Fonts and Colors\" category. Please look for items starting with \"Comment, " +
            "Rich, Task\".";
        // 
        // TaskComments
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblNoteColors);
        this.Controls.Add(this.chkHighlightUndone);
        this.Controls.Add(this.chkHighlightHack);
        this.Controls.Add(this.chkHighlightTodo);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximumSize = new System.Drawing.Size(1000, 700);
        this.MinimumSize = new System.Drawing.Size(1000, 700);
        this.Name = "TaskComments";
        this.Size = new System.Drawing.Size(1000, 700);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

}
