/*
 * An options page with a single check box for bold text selection. LoadSettings copies the stored
 * setting into the box, and SaveSettings copies it back and persists it. Either one logs an
 * exception instead of throwing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SyvoRix.CodeSMART.Features.EVE;

#endregion

internal sealed class TextSelectionOptionsPage : OptionsPageBase
{
  private IContainer components;
  private CheckBox chkBoldSelection;

  public TextSelectionOptionsPage() : base("Text Selection")
  {
    this.InitializeComponent();
    // The searchable list holds the check box alone.
    this.GetSearchableControls().AddRange(new List<Control> { this.chkBoldSelection });
  }

  #region Event Handlers.

  /// <summary>
  /// Empty, but wired to Load in InitializeComponent.
  /// </summary>
  private void TextSelectionOptionsPage_Load(object sender, EventArgs e)
  {
  }

  #endregion

  #region Methods.

  public override void LoadSettings()
  {
    try
    {
      this.chkBoldSelection.Checked = Settings.Default.EVE_BoldTextSelection;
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
      Settings.Default.EVE_BoldTextSelection = this.chkBoldSelection.Checked;
      // Writing the property alone is not persisted; Save stores it.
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
    // InitializeComponent never creates components, so it stays null here.
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }

    base.Dispose(disposing);
  }

  #endregion

  #region Component Designer generated code.

  /// <summary>
  ///   Required method for Designer support - do not modify
  ///   the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.chkBoldSelection = new System.Windows.Forms.CheckBox();
    this.SuspendLayout();
    // 
    // chkBoldSelection
    // 
    this.chkBoldSelection.AutoSize = true;
    this.chkBoldSelection.Location = new System.Drawing.Point(9, 7);
    this.chkBoldSelection.Margin = new System.Windows.Forms.Padding(6);
    this.chkBoldSelection.Name = "chkBoldSelection";
    this.chkBoldSelection.Size = new System.Drawing.Size(368, 29);
    this.chkBoldSelection.TabIndex = 0;
    this.chkBoldSelection.Text = "Display text selection in 'bold' font";
    this.chkBoldSelection.UseVisualStyleBackColor = true;
    // 
    // TextSelectionOptionsPage
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Controls.Add(this.chkBoldSelection);
    this.Margin = new System.Windows.Forms.Padding(4);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "Selection";
    this.Size = new System.Drawing.Size(1000, 700);
    this.Load += new System.EventHandler(this.TextSelectionOptionsPage_Load);
    this.ResumeLayout(false);
    this.PerformLayout();

  }

  #endregion
}
