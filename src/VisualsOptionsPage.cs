/*
 * An options page for the code map's look. It offers a theme taken from the editor or a specific
 * theme with an intensity, along with filter visibility, the mini toolbar, zoom sync, animations
 * and scaling of nested containers. LoadSettings copies each stored setting into its control and
 * then fixes which theme controls are enabled. SaveSettings writes them all back and saves once.
 * Either one logs an exception instead of throwing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SyvoRix.CodeSMART.Features.CodeMap;

#endregion

internal sealed class VisualsOptionsPage : OptionsPageBase
{
  private IContainer components;
  private RadioButton optColorSpecific;
  private RadioButton optColorAsEditor;
  private Label lblColorTheme;
  private CheckBox chkEnableMiniView;
  private CheckBox chkAlwaysShowFilter;
  private CheckBox chkProgressivelyScale;
  private CheckBox chkUseAnimations;
  private CheckBox chkZoomIn;
  private TrackBar trkIntensity;
  private Label lblIntensity;
  private ComboBox cmbColorTheme;

  public VisualsOptionsPage() : base("Theme, etc")
  {
    this.InitializeComponent();
    // This order differs from the tab order: it leaves out cmbColorTheme and trkIntensity, whose
    // texts name no setting.
    this.GetSearchableControls().AddRange(new List<Control>
                           {
                             this.lblColorTheme,
                             this.optColorAsEditor,
                             this.optColorSpecific,
                             this.lblIntensity,
                             this.chkAlwaysShowFilter,
                             this.chkEnableMiniView,
                             this.chkZoomIn,
                             this.chkUseAnimations,
                             this.chkProgressivelyScale
                           });
  }

  #region Event Handlers.

  private void VisualsOptionsPage_Load(object sender, EventArgs e)
  {
    // Lays out the theme row, each control after the one before it, down to the intensity track
    // bar.
    AlignRow(this.optColorSpecific, this.cmbColorTheme, null, null, null);
    AlignRow(this.cmbColorTheme, this.lblIntensity, null, null, null);
    AlignRow(this.lblIntensity, this.trkIntensity, null, null, null);
  }

  /// <summary>
  /// The theme list, intensity label and track bar are usable only while the specific-theme option
  /// is chosen.
  /// </summary>
  private void optColorAsEditor_CheckedChanged(object sender, EventArgs e)
  {
    this.lblIntensity.Enabled = this.trkIntensity.Enabled = !this.optColorAsEditor.Checked;
    this.cmbColorTheme.Enabled = !this.optColorAsEditor.Checked;
  }

  #endregion

  #region Methods.

  public override void LoadSettings()
  {
    try
    {
      // Index into the seven theme names; a stored value outside -1..6 throws, which is logged,
      // and the settings after it stay unloaded.
      this.cmbColorTheme.SelectedIndex = Settings.Default.CM_Theme;
      // The track bar accepts only 1 to 3; a value outside that range throws in the same way.
      this.trkIntensity.Value = Settings.Default.CM_ColorIntensity;
      this.optColorAsEditor.Checked = Settings.Default.CM_InheritThemeFromEditor;
      // Set explicitly, because clearing one radio button does not check the other.
      this.optColorSpecific.Checked = !this.optColorAsEditor.Checked;

      // CheckedChanged fires only on a real change; if the stored value matches the designer
      // default of true, no event fires, so the enabled state is applied here.
      this.optColorAsEditor_CheckedChanged(null, null);

      // Progressively scale and animations.
      this.chkProgressivelyScale.Checked = Settings.Default.CM_UseChildScaling;
      this.chkUseAnimations.Checked = Settings.Default.CM_UseAnimations;

      // Filter and mini-view.
      this.chkAlwaysShowFilter.Checked = Settings.Default.CM_FilterAlwaysVisible;
      this.chkEnableMiniView.Checked = Settings.Default.CM_MiniViewEnabled;

      // Zoom in/out.
      this.chkZoomIn.Checked = Settings.Default.CM_SyncZoom;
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
      // These two settings are written only when they differ, while the rest are written every
      // time.
      if (this.optColorAsEditor.Checked != Settings.Default.CM_InheritThemeFromEditor)
      {
        Settings.Default.CM_InheritThemeFromEditor = this.optColorAsEditor.Checked;
      }

      // Written unconditionally; it is -1 if no theme is selected.
      Settings.Default.CM_Theme = this.cmbColorTheme.SelectedIndex;

      if (this.trkIntensity.Value != Settings.Default.CM_ColorIntensity)
      {
        Settings.Default.CM_ColorIntensity = this.trkIntensity.Value;
      }

      Settings.Default.CM_UseChildScaling = this.chkProgressivelyScale.Checked;
      Settings.Default.CM_UseAnimations = this.chkUseAnimations.Checked;

      Settings.Default.CM_FilterAlwaysVisible = this.chkAlwaysShowFilter.Checked;
      Settings.Default.CM_MiniViewEnabled = this.chkEnableMiniView.Checked;

      Settings.Default.CM_SyncZoom = this.chkZoomIn.Checked;

      // Persists everything in one step; an exception earlier in the method skips the save and is
      // logged.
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
    this.optColorSpecific = new System.Windows.Forms.RadioButton();
    this.optColorAsEditor = new System.Windows.Forms.RadioButton();
    this.lblColorTheme = new System.Windows.Forms.Label();
    this.chkEnableMiniView = new System.Windows.Forms.CheckBox();
    this.chkAlwaysShowFilter = new System.Windows.Forms.CheckBox();
    this.chkProgressivelyScale = new System.Windows.Forms.CheckBox();
    this.chkUseAnimations = new System.Windows.Forms.CheckBox();
    this.chkZoomIn = new System.Windows.Forms.CheckBox();
    this.trkIntensity = new System.Windows.Forms.TrackBar();
    this.lblIntensity = new System.Windows.Forms.Label();
    this.cmbColorTheme = new System.Windows.Forms.ComboBox();
    ((System.ComponentModel.ISupportInitialize)(this.trkIntensity)).BeginInit();
    this.SuspendLayout();
    // 
    // optColorSpecific
    // 
    this.optColorSpecific.AutoSize = true;
    this.optColorSpecific.Location = new System.Drawing.Point(105, 47);
    this.optColorSpecific.Margin = new System.Windows.Forms.Padding(5);
    this.optColorSpecific.Name = "optColorSpecific";
    this.optColorSpecific.Size = new System.Drawing.Size(125, 29);
    this.optColorSpecific.TabIndex = 2;
    this.optColorSpecific.Text = "Specific:";
    this.optColorSpecific.UseVisualStyleBackColor = true;
    // 
    // optColorAsEditor
    // 
    this.optColorAsEditor.AutoSize = true;
    this.optColorAsEditor.Checked = true;
    this.optColorAsEditor.Location = new System.Drawing.Point(105, 5);
    this.optColorAsEditor.Margin = new System.Windows.Forms.Padding(5);
    this.optColorAsEditor.Name = "optColorAsEditor";
    this.optColorAsEditor.Size = new System.Drawing.Size(306, 29);
    this.optColorAsEditor.TabIndex = 1;
    this.optColorAsEditor.TabStop = true;
    this.optColorAsEditor.Text = "Mimic the code edit window";
    this.optColorAsEditor.UseVisualStyleBackColor = true;
    this.optColorAsEditor.CheckedChanged += new System.EventHandler(this.optColorAsEditor_CheckedChanged);
    // 
    // lblColorTheme
    // 
    this.lblColorTheme.AutoSize = true;
    this.lblColorTheme.Location = new System.Drawing.Point(5, 7);
    this.lblColorTheme.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
    this.lblColorTheme.Name = "lblColorTheme";
    this.lblColorTheme.Size = new System.Drawing.Size(84, 25);
    this.lblColorTheme.TabIndex = 0;
    this.lblColorTheme.Text = "Theme:";
    // 
    // chkEnableMiniView
    // 
    this.chkEnableMiniView.AutoSize = true;
    this.chkEnableMiniView.Location = new System.Drawing.Point(9, 171);
    this.chkEnableMiniView.Margin = new System.Windows.Forms.Padding(5);
    this.chkEnableMiniView.Name = "chkEnableMiniView";
    this.chkEnableMiniView.Size = new System.Drawing.Size(758, 29);
    this.chkEnableMiniView.TabIndex = 7;
    this.chkEnableMiniView.Text = "Display the mini toolbar (between the filter textbox and the CodeMAP area)";
    this.chkEnableMiniView.UseVisualStyleBackColor = true;
    // 
    // chkAlwaysShowFilter
    // 
    this.chkAlwaysShowFilter.AutoSize = true;
    this.chkAlwaysShowFilter.Location = new System.Drawing.Point(9, 128);
    this.chkAlwaysShowFilter.Margin = new System.Windows.Forms.Padding(5);
    this.chkAlwaysShowFilter.Name = "chkAlwaysShowFilter";
    this.chkAlwaysShowFilter.Size = new System.Drawing.Size(811, 29);
    this.chkAlwaysShowFilter.TabIndex = 6;
    this.chkAlwaysShowFilter.Text = "Filter textbox always visible (otherwise visibility is controlled by mouse hoveri" +
  "ng)";
    this.chkAlwaysShowFilter.UseVisualStyleBackColor = true;
    // 
    // chkProgressivelyScale
    // 
    this.chkProgressivelyScale.AutoSize = true;
    this.chkProgressivelyScale.Location = new System.Drawing.Point(9, 299);
    this.chkProgressivelyScale.Margin = new System.Windows.Forms.Padding(5);
    this.chkProgressivelyScale.Name = "chkProgressivelyScale";
    this.chkProgressivelyScale.Size = new System.Drawing.Size(512, 29);
    this.chkProgressivelyScale.TabIndex = 10;
    this.chkProgressivelyScale.Text = "Progressively scale down nested type containers";
    this.chkProgressivelyScale.UseVisualStyleBackColor = true;
    // 
    // chkUseAnimations
    // 
    this.chkUseAnimations.AutoSize = true;
    this.chkUseAnimations.Location = new System.Drawing.Point(9, 256);
    this.chkUseAnimations.Margin = new System.Windows.Forms.Padding(5);
    this.chkUseAnimations.Name = "chkUseAnimations";
    this.chkUseAnimations.Size = new System.Drawing.Size(355, 29);
    this.chkUseAnimations.TabIndex = 9;
    this.chkUseAnimations.Text = "Use expand/collapse animations";
    this.chkUseAnimations.UseVisualStyleBackColor = true;
    // 
    // chkZoomIn
    // 
    this.chkZoomIn.AutoSize = true;
    this.chkZoomIn.Location = new System.Drawing.Point(9, 213);
    this.chkZoomIn.Margin = new System.Windows.Forms.Padding(5);
    this.chkZoomIn.Name = "chkZoomIn";
    this.chkZoomIn.Size = new System.Drawing.Size(629, 29);
    this.chkZoomIn.TabIndex = 8;
    this.chkZoomIn.Text = "Zoom in/out CodeMAP when the code editor is zoomed in/out";
    this.chkZoomIn.UseVisualStyleBackColor = true;
    // 
    // trkIntensity
    // 
    this.trkIntensity.LargeChange = 1;
    this.trkIntensity.Location = new System.Drawing.Point(615, 40);
    this.trkIntensity.Margin = new System.Windows.Forms.Padding(5);
    this.trkIntensity.Maximum = 3;
    this.trkIntensity.Minimum = 1;
    this.trkIntensity.Name = "trkIntensity";
    this.trkIntensity.Size = new System.Drawing.Size(208, 90);
    this.trkIntensity.TabIndex = 5;
    this.trkIntensity.Value = 1;
    // 
    // lblIntensity
    // 
    this.lblIntensity.AutoSize = true;
    this.lblIntensity.Location = new System.Drawing.Point(497, 47);
    this.lblIntensity.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
    this.lblIntensity.Name = "lblIntensity";
    this.lblIntensity.Size = new System.Drawing.Size(110, 25);
    this.lblIntensity.TabIndex = 4;
    this.lblIntensity.Text = ", intensity:";
    // 
    // cmbColorTheme
    // 
    this.cmbColorTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.cmbColorTheme.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.cmbColorTheme.FormattingEnabled = true;
    this.cmbColorTheme.Items.AddRange(new object[]
                                      {
                                        "Light",
                                        "Light: Red",
                                        "Light: Green",
                                        "Light: Blue",
                                        "Light: Alternating",
                                        "Light: By Item Type",
                                        "Dark"
                                      });
    this.cmbColorTheme.Location = new System.Drawing.Point(247, 44);
    this.cmbColorTheme.Margin = new System.Windows.Forms.Padding(5);
    this.cmbColorTheme.Name = "cmbColorTheme";
    this.cmbColorTheme.Size = new System.Drawing.Size(249, 33);
    this.cmbColorTheme.TabIndex = 3;
    // 
    // VisualsOptionsPage
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Controls.Add(this.optColorSpecific);
    this.Controls.Add(this.optColorAsEditor);
    this.Controls.Add(this.lblColorTheme);
    this.Controls.Add(this.chkEnableMiniView);
    this.Controls.Add(this.chkAlwaysShowFilter);
    this.Controls.Add(this.chkProgressivelyScale);
    this.Controls.Add(this.chkUseAnimations);
    this.Controls.Add(this.chkZoomIn);
    this.Controls.Add(this.trkIntensity);
    this.Controls.Add(this.lblIntensity);
    this.Controls.Add(this.cmbColorTheme);
    this.Margin = new System.Windows.Forms.Padding(5);
    this.MaximumSize = new System.Drawing.Size(1000, 700);
    this.MinimumSize = new System.Drawing.Size(1000, 700);
    this.Name = "Visuals";
    this.Size = new System.Drawing.Size(1000, 700);
    this.Load += new System.EventHandler(this.VisualsOptionsPage_Load);
    ((System.ComponentModel.ISupportInitialize)(this.trkIntensity)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
