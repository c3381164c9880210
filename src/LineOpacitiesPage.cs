/*
 * An options page that edits three branch-line settings: line opacity, how much the caret emphasis
 * fades outer lines, and whether parent lines stay fully opaque. LoadSettings copies the stored
 * settings into the track bars and check box, then calls the scroll handlers so the percentage
 * label and tooltips match. SaveSettings writes the control values back and persists them.
 * Exceptions in loading, saving and the handlers are logged and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SyvoRix.CodeSMART.Features.EVE;

internal sealed class LineOpacitiesPage : OptionsPageBase
{
    private IContainer components;
    private Label lblLineOpacityValue;
    private TrackBar trkLineOpacity;
    private Label lblLineOpacity;
    private ColorDialog dlgColor;
    private CheckBox chkEmphasisPropagate;
    private TrackBar trkEmphasis;
    private Label lblEmphasis1;
    private Label lblEmphasis2;
    private Label lblEmphasis;

    public LineOpacitiesPage()
        : base("Line Opacities")
    {
        InitializeComponent();

        // These labels and the check box are registered with the base page for the options search.
        this.GetSearchableControls().AddRange(new Control[] { lblLineOpacity, lblEmphasis, lblEmphasis1, lblEmphasis2, chkEmphasisPropagate });
    }

    /// <summary>
    /// Runs on the Load event wired in InitializeComponent, so the rows are aligned after the
    /// controls exist and are scaled.
    /// </summary>
    private void LineOpacitiesPage_Load(object sender, EventArgs e)
    {
        // adjust size when using zoomed in display:
        AlignRow(lblLineOpacity, trkLineOpacity, lblLineOpacityValue);
        AlignRow(lblEmphasis1, trkEmphasis, lblEmphasis2);
    }

    public override void LoadSettings()
    {
        try
        {
            // The designer range of 10–40 is replaced by 20–100 before Value is assigned, because
            // TrackBar.Value throws when the stored setting lies outside Minimum..Maximum. Such an
            // exception skips every later line of this block and is only logged.
            trkLineOpacity.Minimum = 20;
            trkLineOpacity.Maximum = 100;
            trkLineOpacity.Value = Settings.Default.EVE_BranchLinesOpacity;
            // ValueChanged does not fire when the loaded value equals the current one, so the
            // handler is called directly to refresh the label (a stored 60 shows "60%").
            trkLineOpacity_Scroll(null, null);

            // trkEmphasis keeps the designer range of 1–5, so the stored amount must lie in that
            // range.
            trkEmphasis.Value = Settings.Default.EVE_BranchLinesCaretEmphasisAmount;
            // trkEmphasis has no event wired in InitializeComponent, so this direct call is the
            // only path that runs its handler.
            trkEmphasis_Scroll(null, null);
            chkEmphasisPropagate.Checked = Settings.Default.EVE_BranchLinesCaretEmphasisPropagation;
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
            Settings.Default.EVE_BranchLinesOpacity = trkLineOpacity.Value;

            Settings.Default.EVE_BranchLinesCaretEmphasisPropagation = chkEmphasisPropagate.Checked;
            Settings.Default.EVE_BranchLinesCaretEmphasisAmount = trkEmphasis.Value;

            // Without Save the new values last only for the current session of Settings.Default.
            Settings.Default.Save();
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void trkLineOpacity_Scroll(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);

            // The value is the percentage itself, so 75 shows as "75%".
            lblLineOpacityValue.Text = trkLineOpacity.Value.ToString() + "%";
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void trkEmphasis_Scroll(object sender, EventArgs e)
    {
        try
        {
            UpdateTrackBarToolTip((TrackBar)sender);
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Both ValueChanged on trkLineOpacity and the page's Load event are wired here, and the
    /// designer range and value of trkLineOpacity are overwritten later by LoadSettings.
    /// </summary>
    private void InitializeComponent()
    {
        lblLineOpacityValue = new Label();
        trkLineOpacity = new TrackBar();
        lblLineOpacity = new Label();
        dlgColor = new ColorDialog();
        chkEmphasisPropagate = new CheckBox();
        trkEmphasis = new TrackBar();
        lblEmphasis1 = new Label();
        lblEmphasis2 = new Label();
        lblEmphasis = new Label();
        ((ISupportInitialize)trkLineOpacity).BeginInit();
        ((ISupportInitialize)trkEmphasis).BeginInit();
        SuspendLayout();
        //
        // lblLineOpacityValue
        //
        lblLineOpacityValue.AutoSize = true;
        lblLineOpacityValue.Location = new Point(533, 12);
        lblLineOpacityValue.Margin = new Padding(6, 0, 6, 0);
        lblLineOpacityValue.Name = "lblBranchLinesOpacityValue";
        lblLineOpacityValue.Size = new Size(24, 25);
        lblLineOpacityValue.TabIndex = 2;
        lblLineOpacityValue.Text = "?";
        //
        // trkLineOpacity
        //
        trkLineOpacity.BackColor = SystemColors.Control;
        trkLineOpacity.Location = new Point(104, 6);
        trkLineOpacity.Margin = new Padding(2);
        trkLineOpacity.Maximum = 40;
        trkLineOpacity.Minimum = 10;
        trkLineOpacity.Name = "trkBranchLinesOpacity";
        trkLineOpacity.Size = new Size(420, 90);
        trkLineOpacity.SmallChange = 5;
        trkLineOpacity.TabIndex = 1;
        trkLineOpacity.TickFrequency = 10;
        trkLineOpacity.TickStyle = TickStyle.None;
        trkLineOpacity.Value = 40;
        trkLineOpacity.ValueChanged += new EventHandler(trkLineOpacity_Scroll);
        //
        // lblLineOpacity
        //
        lblLineOpacity.AutoSize = true;
        lblLineOpacity.Location = new Point(6, 12);
        lblLineOpacity.Margin = new Padding(6, 0, 6, 0);
        lblLineOpacity.Name = "lblBranchLinesOpacity";
        lblLineOpacity.Size = new Size(91, 25);
        lblLineOpacity.TabIndex = 0;
        lblLineOpacity.Text = "Opacity:";
        //
        // chkEmphasisPropagate
        //
        chkEmphasisPropagate.AutoSize = true;
        chkEmphasisPropagate.Location = new Point(38, 211);
        chkEmphasisPropagate.Margin = new Padding(6);
        chkEmphasisPropagate.Name = "chkEmphasisPropagate";
        chkEmphasisPropagate.Size = new Size(800, 29);
        chkEmphasisPropagate.TabIndex = 7;
        chkEmphasisPropagate.Text = "Code flow lines for parent type/member/lambdas should always be fully opaque";
        chkEmphasisPropagate.UseVisualStyleBackColor = true;
        //
        // trkEmphasis
        //
        trkEmphasis.BackColor = SystemColors.Control;
        trkEmphasis.Location = new Point(170, 159);
        trkEmphasis.Margin = new Padding(2);
        trkEmphasis.Maximum = 5;
        trkEmphasis.Minimum = 1;
        trkEmphasis.Name = "trkEmphasis";
        trkEmphasis.Size = new Size(355, 90);
        trkEmphasis.TabIndex = 5;
        trkEmphasis.TickFrequency = 10;
        trkEmphasis.TickStyle = TickStyle.None;
        trkEmphasis.Value = 3;
        //
        // lblEmphasis1
        //
        lblEmphasis1.AutoSize = true;
        lblEmphasis1.Location = new Point(35, 164);
        lblEmphasis1.Margin = new Padding(6, 0, 6, 0);
        lblEmphasis1.Name = "lblEmphasis1";
        lblEmphasis1.Size = new Size(136, 25);
        lblEmphasis1.TabIndex = 4;
        lblEmphasis1.Text = "Fully opaque";
        //
        // lblEmphasis2
        //
        lblEmphasis2.AutoSize = true;
        lblEmphasis2.Location = new Point(527, 164);
        lblEmphasis2.Margin = new Padding(6, 0, 6, 0);
        lblEmphasis2.Name = "lblEmphasis2";
        lblEmphasis2.Size = new Size(192, 25);
        lblEmphasis2.TabIndex = 6;
        lblEmphasis2.Text = "Almost transparent";
        //
        // lblEmphasis
        //
        lblEmphasis.Location = new Point(6, 93);
        lblEmphasis.Margin = new Padding(6, 0, 6, 0);
        lblEmphasis.Name = "lblEmphasis";
        lblEmphasis.Size = new Size(976, 91);
        lblEmphasis.TabIndex = 3;
        lblEmphasis.Text = "Adjust the amount of transparency for lines different than the innermost code flow line (relative to the current edit position):";
        //
        // LineOpacitiesPage
        //
        AutoScaleDimensions = new SizeF(192F, 192F);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(chkEmphasisPropagate);
        Controls.Add(lblEmphasis2);
        Controls.Add(lblEmphasis1);
        Controls.Add(trkEmphasis);
        Controls.Add(lblLineOpacityValue);
        Controls.Add(trkLineOpacity);
        Controls.Add(lblLineOpacity);
        Controls.Add(lblEmphasis);
        Margin = new Padding(4);
        MaximumSize = new Size(1000, 700);
        MinimumSize = new Size(1000, 700);
        Name = "CFLOpacities";
        Size = new Size(1000, 700);
        Load += new EventHandler(LineOpacitiesPage_Load);
        ((ISupportInitialize)trkLineOpacity).EndInit();
        ((ISupportInitialize)trkEmphasis).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
