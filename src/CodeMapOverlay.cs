/*
 * An options page with one check box that shows and stores whether the block highlighter tints
 * with the hovered line's color. LoadSettings copies the saved setting into the box, and
 * SaveSettings writes it back and persists it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SyvoRix.CodeSMART.Features.EVE;

#endregion

/// <summary>
/// Options page for the overlay that highlights the code block of a code flow line under the mouse:
/// gray, or tinted with the line's color.
/// </summary>
internal sealed class CodeMapOverlay : OptionsPageBase
{
  private IContainer components;
  private CheckBox chkHighlighterUsesLineColor;

  public CodeMapOverlay() : base("Block Highlighter")
  {
    this.InitializeComponent();
    this.GetSearchableControls().AddRange(new List<Control> { this.chkHighlighterUsesLineColor });
  }

  #region Methods.

  public override void LoadSettings()
  {
    try
    {
      // Errors are logged and swallowed, so a failed read leaves the box at its designer state,
      // unchecked.
      this.chkHighlighterUsesLineColor.Checked = Settings.Default.EVE_CFL_HighlighterUsesLineColor;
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
      Settings.Default.EVE_CFL_HighlighterUsesLineColor = this.chkHighlighterUsesLineColor.Checked;
      // Save runs after the assignment so the new value is the one written.
      Settings.Default.Save();
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }

  /// <summary>
  ///   Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    // The null check is needed because InitializeComponent never creates components.
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }

    base.Dispose(disposing);
  }

  #endregion

  #region Component Designer generated code.

  private void InitializeComponent()
  {
    this.chkHighlighterUsesLineColor = new System.Windows.Forms.CheckBox();
    this.SuspendLayout();
    //
    // chkHighlighterUsesLineColor
    //
    this.chkHighlighterUsesLineColor.AutoSize = true;
    this.chkHighlighterUsesLineColor.Location = new System.Drawing.Point(9, 7);
    this.chkHighlighterUsesLineColor.Margin = new System.Windows.Forms.Padding(6);
    this.chkHighlighterUsesLineColor.Name = "chkHighlighterUsesLineColor";
    this.chkHighlighterUsesLineColor.Size = new System.Drawing.Size(900, 29);
    this.chkHighlighterUsesLineColor.TabIndex = 0;
    this.chkHighlighterUsesLineColor.Text = "Tint the block under a hovered code flow line with the line's own color";
    this.chkHighlighterUsesLineColor.UseVisualStyleBackColor = true;
    this.Controls.Add(this.chkHighlighterUsesLineColor);

    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Margin = new System.Windows.Forms.Padding(4);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "CodeMapOverlay";
    this.Size = new System.Drawing.Size(1000, 700);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
