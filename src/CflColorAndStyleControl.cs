/*
 * Builds an options page where the user sets a line color and a solid or dashed style for each of
 * eight kinds of code block, with one clickable sample label per kind. LoadSettings reads each
 * kind's red, green and blue bytes from Settings.Default. It picks the dark or light key variant
 * through IsDarkTheme and also reads one dashed flag shared by both themes, then paints the
 * samples from these values. Clicks go through ShowColorAndSlect, which edits the category's
 * private fields by ref. SaveSettings writes those fields back to the current theme's keys and
 * calls Save. The fields are the only state carried between load and save, and the Load event runs
 * PerformRefresh to line the samples up in one column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Each category owns four fields: three color bytes and a dashed flag. After LoadSettings fills
/// them, they change only through the click handlers that pass them by ref.
/// </summary>
internal sealed class CflColorAndStyleControl : OptionsPageBase
{
    /// <summary>
    /// Holds the red, green and blue channels, 0 to 255, of the theme that was active at load, not
    /// of both themes.
    /// </summary>
    private byte TypeBodiesColorR;
    private byte TypeBodiesColorG;
    private byte TypeBodiesColorB;
    /// <summary>
    /// Unlike the color bytes, this flag has a single settings key, so it applies to both themes.
    /// </summary>
    private bool TypeBodiesLineDashed;

    /// <summary>
    /// Same four-field layout as the type-body group, for member bodies.
    /// </summary>
    private byte MemberBodiesColorR;
    private byte MemberBodiesColorG;
    private byte MemberBodiesColorB;
    private bool MemberBodiesLineDashed;

    /// <summary>
    /// Loop categories are split into two groups: for/foreach here, while/do below.
    /// </summary>
    private byte IterationForColorR;
    private byte IterationForColorG;
    private byte IterationForColorB;
    private bool IterationForLineDashed;

    private byte IterationWhileDoColorR;
    private byte IterationWhileDoColorG;
    private byte IterationWhileDoColorB;
    private bool IterationWhileDoLineDashed;

    /// <summary>
    /// The SelectionIf fields feed and are fed by lblSelectionIfElseColor; the pairing is fixed in
    /// LoadSettings and in that label's click handler.
    /// </summary>
    private byte SelectionIfColorR;
    private byte SelectionIfColorG;
    private byte SelectionIfColorB;
    private bool SelectionIfLineDashed;

    private byte SelectionSwitchColorR;
    private byte SelectionSwitchColorG;
    private byte SelectionSwitchColorB;
    private bool SelectionSwitchLineDashed;

    /// <summary>
    /// The ExcHandling fields pair with lblExcHandlingTryColor.
    /// </summary>
    private byte ExcHandlingColorR;
    private byte ExcHandlingColorG;
    private byte ExcHandlingColorB;
    private bool ExcHandlingLineDashed;

    /// <summary>
    /// This is the last group and covers the "Other" row of the page.
    /// </summary>
    private byte OthersUsingEtcColorR;
    private byte OthersUsingEtcColorG;
    private byte OthersUsingEtcColorB;
    private bool OthersUsingEtcLineDashed;

    /// <summary>
    /// Dispose releases this container only when it is not null.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Labels ending in Color are the clickable sample lines; the matching labels without that
    /// suffix are the row captions registered for search.
    /// </summary>
    private Label lblIterationForColor;
    private Label lblIterationFor;
    private Label label2;
    private ColorDialog colorDialog;
    private Label lblSelectionIfElse;
    private Label lblSelectionIfElseColor;
    private Label lblExcHandlingTry;
    private Label lblExcHandlingTryColor;
    private Label lblMemberBodies;
    private Label lblMemberBodiesColor;
    private Label lblTypeBodies;
    private Label lblTypeBodiesColor;
    private Label lblSelectionSwitch;
    private Label lblSelectionSwitchColor;
    private Label lblIterationWhileDo;
    private Label lblIterationWhileDoColor;
    private Label lblOthersUsingEtc;
    private Label lblOthersUsingEtcColor;
    /// <summary>
    /// label8 and label2 are section headers, and label1 holds the usage hint; none of them is
    /// registered for search.
    /// </summary>
    private Label label8;
    private Label label1;

    /// <summary>
    /// The page title goes to the base constructor.
    /// </summary>
    public CflColorAndStyleControl()
        : base("Line Colors and Styles")
    {
        // This has to run before the AddRange below, because every label field is null until
        // InitializeComponent creates it.
        InitializeComponent();
        // Only the eight row captions are registered; sample lines, headers and the hint label are
        // left out.
        GetSearchableControls().AddRange(new List<Control>
        {
            lblTypeBodies,
            lblMemberBodies,
            lblSelectionIfElse,
            lblSelectionSwitch,
            lblIterationFor,
            lblIterationWhileDo,
            lblExcHandlingTry,
            lblOthersUsingEtc,
        });
    }

    /// <summary>
    /// Runs on Load, after layout is in place. AlignRow must run first, because every sample
    /// label takes its Left from lblMemberBodiesColor once that label has been positioned.
    /// Reversing the order would align the column to the designer position.
    /// </summary>
    private void PerformRefresh(object sender, EventArgs e)
    {
        // Only the member row's caption and sample are passed; the three trailing arguments are
        // null.
        AlignRow(lblMemberBodies, lblMemberBodiesColor, null, null, null);

        // These locals only shorten the chained assignment below and change nothing else.
        var lt = lblTypeBodiesColor;
        var le = lblSelectionIfElseColor;
        var ls = lblSelectionSwitchColor;
        var li = lblIterationForColor;
        var lu = lblIterationWhileDoColor;

        // Worked example: the designer places most samples at Left 350 but the exception-handling
        // and other samples at 351; after this step all eight share one Left, e.g. 360 if AlignRow
        // moved the member sample there.
        var pad = lblMemberBodiesColor.Left;
        // A chained assignment is evaluated right to left, so both labels receive pad; the member
        // sample is not reassigned because it is the source.
        lblExcHandlingTryColor.Left = lblOthersUsingEtcColor.Left = pad;
        lt.Left = le.Left = ls.Left = li.Left = lu.Left = pad;
    }

    /// <summary>
    /// Rebuilds all four fields of every category from Settings.Default, then repaints each
    /// sample's color and text, and finally sets a common background.
    /// </summary>
    public override void LoadSettings()
    {
        // Any exception ends the load early, so categories read before the failure show new values
        // and the rest keep whatever they held.
        try
        {
            // Each channel is resolved separately: when IsDarkTheme returns true the _DK key is
            // read, otherwise the _LT key; in a dark theme this reads EVE_CFL_TypeBodiesColorR_DK.
            this.TypeBodiesColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorR_LT;
            this.TypeBodiesColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorG_LT;
            this.TypeBodiesColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorB_LT;
            // The dashed key has no theme suffix, so the same value is read in both themes.
            this.TypeBodiesLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesLineDashed;
            // Color.FromArgb with three arguments gives a fully opaque color built from the stored
            // bytes.
            lblTypeBodiesColor.ForeColor
                = Color.FromArgb(TypeBodiesColorR, TypeBodiesColorG, TypeBodiesColorB);
            // A true flag selects the spaced glyph string and false selects the unbroken one;
            // ShowColorAndSlect writes the same two strings, so editing only one place would make
            // loaded and toggled samples look different.
            lblTypeBodiesColor.Text
                = this.TypeBodiesLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // Same read-and-paint sequence as above, for member bodies.
            this.MemberBodiesColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorR_LT;
            this.MemberBodiesColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorG_LT;
            this.MemberBodiesColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorB_LT;
            this.MemberBodiesLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesLineDashed;
            lblMemberBodiesColor.ForeColor 
                = Color.FromArgb(MemberBodiesColorR, MemberBodiesColorG, MemberBodiesColorB);
            lblMemberBodiesColor.Text 
                = this.MemberBodiesLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // The keys are named SelectionIf while the sample is lblSelectionIfElseColor; both
            // names refer to the same row.
            this.SelectionIfColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorR_LT;
            this.SelectionIfColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorG_LT;
            this.SelectionIfColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorB_LT;
            this.SelectionIfLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfLineDashed;
            lblSelectionIfElseColor.ForeColor 
                = Color.FromArgb(SelectionIfColorR, SelectionIfColorG, SelectionIfColorB);
            lblSelectionIfElseColor.Text 
                = this.SelectionIfLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // Switch statements have their own keys and sample, separate from if/else.
            this.SelectionSwitchColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorR_LT;
            this.SelectionSwitchColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorG_LT;
            this.SelectionSwitchColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorB_LT;
            this.SelectionSwitchLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchLineDashed;
            lblSelectionSwitchColor.ForeColor
                = Color.FromArgb(SelectionSwitchColorR, SelectionSwitchColorG, SelectionSwitchColorB);
            lblSelectionSwitchColor.Text
                = this.SelectionSwitchLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // The for/foreach loop row follows the same per-theme pattern.
            this.IterationForColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorR_LT;
            this.IterationForColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorG_LT;
            this.IterationForColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorB_LT;
            this.IterationForLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForLineDashed;
            lblIterationForColor.ForeColor 
                = Color.FromArgb(IterationForColorR, IterationForColorG, IterationForColorB);
            lblIterationForColor.Text 
                = this.IterationForLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // The while/do loop row uses its own keys, independent of the for/foreach row.
            this.IterationWhileDoColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorR_LT;
            this.IterationWhileDoColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorG_LT;
            this.IterationWhileDoColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorB_LT;
            this.IterationWhileDoLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoLineDashed;
            lblIterationWhileDoColor.ForeColor 
                = Color.FromArgb(IterationWhileDoColorR, IterationWhileDoColorG, IterationWhileDoColorB);
            lblIterationWhileDoColor.Text 
                = this.IterationWhileDoLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
            
            // The ExcHandling keys drive the sample labelled for try blocks.
            this.ExcHandlingColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorR_LT;
            this.ExcHandlingColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorG_LT;
            this.ExcHandlingColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorB_LT;
            this.ExcHandlingLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingLineDashed;
            lblExcHandlingTryColor.ForeColor
                = Color.FromArgb(ExcHandlingColorR, ExcHandlingColorG, ExcHandlingColorB);
            lblExcHandlingTryColor.Text
                = this.ExcHandlingLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // The last category read before the shared background is applied.
            this.OthersUsingEtcColorR = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorR_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorR_LT;
            this.OthersUsingEtcColorG = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorG_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorG_LT;
            this.OthersUsingEtcColorB = IsDarkTheme()
                ? SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorB_DK
                : SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorB_LT;
            this.OthersUsingEtcLineDashed
                = SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcLineDashed;
            lblOthersUsingEtcColor.ForeColor
                = Color.FromArgb(OthersUsingEtcColorR, OthersUsingEtcColorG, OthersUsingEtcColorB);
            lblOthersUsingEtcColor.Text
                = this.OthersUsingEtcLineDashed ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

            // All eight samples get one background: in a dark theme an opaque gray with each
            // channel 0x30 (48), otherwise opaque white, so every line color is seen against a
            // theme-matched ground.
            lblTypeBodiesColor.BackColor
                = lblMemberBodiesColor.BackColor
                    = lblSelectionSwitchColor.BackColor
                        = lblSelectionIfElseColor.BackColor
                            = lblIterationForColor.BackColor
                                = lblIterationWhileDoColor.BackColor
                                    = lblExcHandlingTryColor.BackColor
                                        = lblOthersUsingEtcColor.BackColor
                                            = IsDarkTheme() ? Color.FromArgb(0xFF, 0x30, 0x30, 0x30)
                                                : Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
        }
        catch (Exception ex)
        {
            // The exception is logged and swallowed, so the page still opens with partly loaded
            // values.
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Writes the fields back into Settings.Default and persists them with a single Save call at
    /// the end.
    /// </summary>
    public override void SaveSettings()
    {
        // A failure at any assignment skips the remaining ones and the Save call.
        try
        {
            // Only the active theme's color keys are written, so the other theme keeps its stored
            // colors; for example, colors edited in the light theme leave every _DK key unchanged.
            if (IsDarkTheme())
            {
                // The category order here differs from LoadSettings, which is harmless because
                // every key is assigned independently.
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorR_DK = this.MemberBodiesColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorG_DK = this.MemberBodiesColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorB_DK = this.MemberBodiesColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorR_DK = this.TypeBodiesColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorG_DK = this.TypeBodiesColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorB_DK = this.TypeBodiesColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorR_DK = this.IterationForColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorG_DK = this.IterationForColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorB_DK = this.IterationForColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorR_DK = this.IterationWhileDoColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorG_DK = this.IterationWhileDoColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorB_DK = this.IterationWhileDoColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorR_DK = this.SelectionIfColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorG_DK = this.SelectionIfColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorB_DK = this.SelectionIfColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorR_DK = this.SelectionSwitchColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorG_DK = this.SelectionSwitchColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorB_DK = this.SelectionSwitchColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorR_DK = this.ExcHandlingColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorG_DK = this.ExcHandlingColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorB_DK = this.ExcHandlingColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorR_DK = this.OthersUsingEtcColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorG_DK = this.OthersUsingEtcColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorB_DK = this.OthersUsingEtcColorB;
            }
            else
            {
                // This mirrors the dark branch exactly, but targets the _LT keys.
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorR_LT = this.MemberBodiesColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorG_LT = this.MemberBodiesColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesColorB_LT = this.MemberBodiesColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorR_LT = this.TypeBodiesColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorG_LT = this.TypeBodiesColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesColorB_LT = this.TypeBodiesColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorR_LT = this.IterationForColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorG_LT = this.IterationForColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForColorB_LT = this.IterationForColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorR_LT = this.IterationWhileDoColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorG_LT = this.IterationWhileDoColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoColorB_LT = this.IterationWhileDoColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorR_LT = this.SelectionIfColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorG_LT = this.SelectionIfColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfColorB_LT = this.SelectionIfColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorR_LT = this.SelectionSwitchColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorG_LT = this.SelectionSwitchColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchColorB_LT = this.SelectionSwitchColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorR_LT = this.ExcHandlingColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorG_LT = this.ExcHandlingColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingColorB_LT = this.ExcHandlingColorB;

                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorR_LT = this.OthersUsingEtcColorR;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorG_LT = this.OthersUsingEtcColorG;
                SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcColorB_LT = this.OthersUsingEtcColorB;
            }

            // The dashed flags are written outside the theme branch because each has one shared
            // key, so a style toggled in one theme also applies in the other.
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_TypeBodiesLineDashed = this.TypeBodiesLineDashed;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_MemberBodiesLineDashed = this.MemberBodiesLineDashed;

            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationForLineDashed = this.IterationForLineDashed;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_IterationWhileDoLineDashed = this.IterationWhileDoLineDashed;

            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionIfLineDashed = this.SelectionIfLineDashed;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_SelectionSwitchLineDashed = this.SelectionSwitchLineDashed;

            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_ExcHandlingLineDashed = this.ExcHandlingLineDashed;
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.EVE_CFL_OthersUsingEtcLineDashed = this.OthersUsingEtcLineDashed;
            
            // Save is reached only if every assignment above succeeded; after an earlier failure,
            // values already assigned stay changed in Settings.Default in memory but are not saved
            // here.
            SyvoRix.CodeSMART.Features.EVE.Settings.Default.Save();
        }
        catch (Exception ex)
        {
            // The caller is not told that saving failed; the exception only goes to the log.
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Shared click logic for every sample label. The ref parameters point at the clicked
    /// category's own fields, so each handler updates only its own category. Alt+Click flips the
    /// dashed flag, and a plain click passes the RGB fields on to PickColor.
    /// </summary>
    private void ShowColorAndSlect(object sender, 
        ref byte ColorR, ref byte ColorG, ref byte ColorB, ref bool DashedOrNot)
    {
        // The Alt key decides the action: with Alt held the click toggles the style, without it
        // the click goes to PickColor.
        if (ModifierKeys2.IsAltDown())
        {
            // Because the flag is a ref, this flips the category's own field directly, and
            // SaveSettings later stores that field.
            DashedOrNot = !DashedOrNot;
            // When sender is not a Label, the cast yields null, so the flag still flips but no
            // text is updated.
            var lbl = sender as Label;
            if (lbl != null)
            {
                // Only the text changes on this path; ForeColor stays as it was, and nothing is
                // persisted until SaveSettings runs.
                lbl.Text = DashedOrNot ? "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━"
                    : "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
            }
        }
        else PickColor(ref ColorR, ref ColorG, ref ColorB, sender);                
    }

    /// <summary>
    /// Wired to the type-body sample in InitializeComponent; it passes that category's four fields
    /// so no other category is touched.
    /// </summary>
    private void lblTypeBodiesColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.TypeBodiesColorR, ref this.TypeBodiesColorG, ref this.TypeBodiesColorB, ref this.TypeBodiesLineDashed);
    }

    /// <summary>
    /// Passes the member-body fields, so only that row changes.
    /// </summary>
    private void lblMemberBodiesColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.MemberBodiesColorR, ref this.MemberBodiesColorG, ref this.MemberBodiesColorB, ref this.MemberBodiesLineDashed);
    }

    /// <summary>
    /// Passes the SelectionIf fields for the if/else sample.
    /// </summary>
    private void lblSelectionIfElseColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.SelectionIfColorR, ref this.SelectionIfColorG, ref this.SelectionIfColorB, ref this.SelectionIfLineDashed);
    }

    /// <summary>
    /// Passes the switch fields for the switch sample.
    /// </summary>
    private void lblSelectionSwitchColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender,
            ref this.SelectionSwitchColorR, ref this.SelectionSwitchColorG, ref this.SelectionSwitchColorB, ref this.SelectionSwitchLineDashed);
    }

    /// <summary>
    /// Passes the for/foreach fields.
    /// </summary>
    private void lblIterationForColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.IterationForColorR, ref this.IterationForColorG, ref this.IterationForColorB, ref this.IterationForLineDashed);
    }

    /// <summary>
    /// Passes the while/do fields.
    /// </summary>
    private void lblIterationWhileDoColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.IterationWhileDoColorR, ref this.IterationWhileDoColorG, ref this.IterationWhileDoColorB, ref this.IterationWhileDoLineDashed);
    }

    /// <summary>
    /// Passes the ExcHandling fields for the try sample.
    /// </summary>
    private void lblExcHandlingTryColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender,
            ref this.ExcHandlingColorR, ref this.ExcHandlingColorG, ref this.ExcHandlingColorB, ref this.ExcHandlingLineDashed);
    }

    /// <summary>
    /// Passes the fields of the Other row.
    /// </summary>
    private void lblOthersUsingEtcColor_Click(object sender, EventArgs e)
    {
        ShowColorAndSlect(sender, 
            ref this.OthersUsingEtcColorR, ref this.OthersUsingEtcColorG, ref this.OthersUsingEtcColorB, ref this.OthersUsingEtcLineDashed);
    }

    /// <summary>
    /// Standard Dispose override: it frees the designer container and then defers to the base
    /// class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The container is released only during explicit disposal and only when it exists.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        // The base is called on both paths, so the controls added to this page are disposed as
        // well.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: every sample starts red with a fixed text, and LoadSettings later
    /// overwrites ForeColor and Text. Captions sit 44 pixels apart (139 and 183 for the upper rows,
    /// then 293 through 513), and each sample sits 6 pixels lower than its caption. Equal minimum
    /// and maximum sizes pin the page at 1000 by 700. AutoScaleMode.Dpi is based on 192 DPI, and
    /// Load is hooked to PerformRefresh.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblIterationForColor = new Label();
        this.lblIterationFor = new Label();
        this.label2 = new Label();
        this.colorDialog = new ColorDialog();
        this.lblSelectionIfElse = new Label();
        this.lblSelectionIfElseColor = new Label();
        this.lblExcHandlingTry = new Label();
        this.lblExcHandlingTryColor = new Label();
        this.lblMemberBodies = new Label();
        this.lblMemberBodiesColor = new Label();
        this.lblTypeBodies = new Label();
        this.lblTypeBodiesColor = new Label();
        this.lblSelectionSwitch = new Label();
        this.lblSelectionSwitchColor = new Label();
        this.lblIterationWhileDo = new Label();
        this.lblIterationWhileDoColor = new Label();
        this.lblOthersUsingEtc = new Label();
        this.lblOthersUsingEtcColor = new Label();
        this.label8 = new Label();
        this.label1 = new Label();
        this.SuspendLayout();

        this.lblIterationForColor.AutoSize = true;
        this.lblIterationForColor.Cursor = Cursors.Hand;
        this.lblIterationForColor.Font = new Font("Consolas", 4f);
        this.lblIterationForColor.ForeColor = Color.Red;
        this.lblIterationForColor.Location = new Point(350, 387);
        this.lblIterationForColor.Margin = new Padding(6, 0, 6, 0);
        this.lblIterationForColor.Name = "lblIterationForColor";
        this.lblIterationForColor.Padding = new Padding(5);
        this.lblIterationForColor.Size = new Size(227, 23);
        this.lblIterationForColor.TabIndex = 2;
        this.lblIterationForColor.Text = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
        this.lblIterationForColor.Click += new EventHandler(this.lblIterationForColor_Click);

        this.lblIterationFor.AutoSize = true;
        this.lblIterationFor.Location = new Point(39, 381);
        this.lblIterationFor.Margin = new Padding(6, 0, 6, 0);
        this.lblIterationFor.Name = "lblIterationFor";
        this.lblIterationFor.Size = new Size(210, 25);
        this.lblIterationFor.TabIndex = 1;
        this.lblIterationFor.Text = "Iteration: for, foreach";

        this.label2.AutoSize = true;
        this.label2.Location = new Point(6, 95);
        this.label2.Margin = new Padding(6, 0, 6, 0);
        this.label2.Name = "label2";
        this.label2.Size = new Size(400, 25);
        this.label2.TabIndex = 0;
        this.label2.Text = "High level code structure element blocks";

        this.lblSelectionIfElse.AutoSize = true;
        this.lblSelectionIfElse.Location = new Point(39, 293);
        this.lblSelectionIfElse.Margin = new Padding(6, 0, 6, 0);
        this.lblSelectionIfElse.Name = "lblSelectionIfElse";
        this.lblSelectionIfElse.Size = new Size(234, 25);
        this.lblSelectionIfElse.TabIndex = 3;
        this.lblSelectionIfElse.Text = "Selection: if, if..else etc";

        this.lblSelectionIfElseColor.AutoSize = true;
        this.lblSelectionIfElseColor.Cursor = Cursors.Hand;
        this.lblSelectionIfElseColor.Font = new Font("Consolas", 4f);
        this.lblSelectionIfElseColor.ForeColor = Color.Red;
        this.lblSelectionIfElseColor.Location = new Point(350, 299);
        this.lblSelectionIfElseColor.Margin = new Padding(6, 0, 6, 0);
        this.lblSelectionIfElseColor.Name = "lblSelectionIfElseColor";
        this.lblSelectionIfElseColor.Padding = new Padding(5);
        this.lblSelectionIfElseColor.Size = new Size(227, 23);
        this.lblSelectionIfElseColor.TabIndex = 4;
        this.lblSelectionIfElseColor.Text = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
        this.lblSelectionIfElseColor.Click += new EventHandler(this.lblSelectionIfElseColor_Click);

        this.lblExcHandlingTry.AutoSize = true;
        this.lblExcHandlingTry.Location = new Point(40, 469);
        this.lblExcHandlingTry.Margin = new Padding(6, 0, 6, 0);
        this.lblExcHandlingTry.Name = "lblExcHandlingTry";
        this.lblExcHandlingTry.Size = new Size(272, 25);
        this.lblExcHandlingTry.TabIndex = 9;
        this.lblExcHandlingTry.Text = "Exception handling: try, etc";

        this.lblExcHandlingTryColor.AutoSize = true;
        this.lblExcHandlingTryColor.Cursor = Cursors.Hand;
        this.lblExcHandlingTryColor.Font = new Font("Consolas", 4f);
        this.lblExcHandlingTryColor.ForeColor = Color.Red;
        this.lblExcHandlingTryColor.Location = new Point(351, 475);
        this.lblExcHandlingTryColor.Margin = new Padding(6, 0, 6, 0);
        this.lblExcHandlingTryColor.Name = "lblExcHandlingTryColor";
        this.lblExcHandlingTryColor.Padding = new Padding(5);
        this.lblExcHandlingTryColor.Size = new Size(227, 23);
        this.lblExcHandlingTryColor.TabIndex = 10;
        this.lblExcHandlingTryColor.Text = "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━";
        this.lblExcHandlingTryColor.Click += new EventHandler(this.lblExcHandlingTryColor_Click);

        this.lblMemberBodies.AutoSize = true;
        this.lblMemberBodies.Location = new Point(39, 183);
        this.lblMemberBodies.Margin = new Padding(6, 0, 6, 0);
        this.lblMemberBodies.Name = "lblMemberBodies";
        this.lblMemberBodies.Size = new Size(303, 25);
        this.lblMemberBodies.TabIndex = 5;
        this.lblMemberBodies.Text = "Members: methods, properties";

        this.lblMemberBodiesColor.AutoSize = true;
        this.lblMemberBodiesColor.Cursor = Cursors.Hand;
        this.lblMemberBodiesColor.Font = new Font("Consolas", 4f);
        this.lblMemberBodiesColor.ForeColor = Color.Red;
        this.lblMemberBodiesColor.Location = new Point(350, 189);
        this.lblMemberBodiesColor.Margin = new Padding(6, 0, 6, 0);
        this.lblMemberBodiesColor.Name = "lblMemberBodiesColor";
        this.lblMemberBodiesColor.Padding = new Padding(5);
        this.lblMemberBodiesColor.Size = new Size(227, 23);
        this.lblMemberBodiesColor.TabIndex = 6;
        this.lblMemberBodiesColor.Text = "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━";
        this.lblMemberBodiesColor.Click += new EventHandler(this.lblMemberBodiesColor_Click);

        this.lblTypeBodies.AutoSize = true;
        this.lblTypeBodies.Location = new Point(39, 139);
        this.lblTypeBodies.Margin = new Padding(6, 0, 6, 0);
        this.lblTypeBodies.Name = "lblTypeBodies";
        this.lblTypeBodies.Size = new Size(304, 25);
        this.lblTypeBodies.TabIndex = 7;
        this.lblTypeBodies.Text = "Types: class, struct, enum, etc";

        this.lblTypeBodiesColor.AutoSize = true;
        this.lblTypeBodiesColor.Cursor = Cursors.Hand;
        this.lblTypeBodiesColor.Font = new Font("Consolas", 4f);
        this.lblTypeBodiesColor.ForeColor = Color.Red;
        this.lblTypeBodiesColor.Location = new Point(350, 145);
        this.lblTypeBodiesColor.Margin = new Padding(6, 0, 6, 0);
        this.lblTypeBodiesColor.Name = "lblTypeBodiesColor";
        this.lblTypeBodiesColor.Padding = new Padding(5);
        this.lblTypeBodiesColor.Size = new Size(227, 23);
        this.lblTypeBodiesColor.TabIndex = 8;
        this.lblTypeBodiesColor.Text = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
        this.lblTypeBodiesColor.Click += new EventHandler(this.lblTypeBodiesColor_Click);

        this.lblSelectionSwitch.AutoSize = true;
        this.lblSelectionSwitch.Location = new Point(39, 337);
        this.lblSelectionSwitch.Margin = new Padding(6, 0, 6, 0);
        this.lblSelectionSwitch.Name = "lblSelectionSwitch";
        this.lblSelectionSwitch.Size = new Size(173, 25);
        this.lblSelectionSwitch.TabIndex = 11;
        this.lblSelectionSwitch.Text = "Selection: switch";

        this.lblSelectionSwitchColor.AutoSize = true;
        this.lblSelectionSwitchColor.Cursor = Cursors.Hand;
        this.lblSelectionSwitchColor.Font = new Font("Consolas", 4f);
        this.lblSelectionSwitchColor.ForeColor = Color.Red;
        this.lblSelectionSwitchColor.Location = new Point(350, 341);
        this.lblSelectionSwitchColor.Margin = new Padding(6, 0, 6, 0);
        this.lblSelectionSwitchColor.Name = "lblSelectionSwitchColor";
        this.lblSelectionSwitchColor.Padding = new Padding(5);
        this.lblSelectionSwitchColor.Size = new Size(227, 23);
        this.lblSelectionSwitchColor.TabIndex = 12;
        this.lblSelectionSwitchColor.Text = "━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━ ━";
        this.lblSelectionSwitchColor.Click += new EventHandler(this.lblSelectionSwitchColor_Click);

        this.lblIterationWhileDo.AutoSize = true;
        this.lblIterationWhileDo.Location = new Point(39, 425);
        this.lblIterationWhileDo.Margin = new Padding(6, 0, 6, 0);
        this.lblIterationWhileDo.Name = "lblIterationWhileDo";
        this.lblIterationWhileDo.Size = new Size(186, 25);
        this.lblIterationWhileDo.TabIndex = 13;
        this.lblIterationWhileDo.Text = "Iteration: while, do";

        this.lblIterationWhileDoColor.AutoSize = true;
        this.lblIterationWhileDoColor.Cursor = Cursors.Hand;
        this.lblIterationWhileDoColor.Font = new Font("Consolas", 4f);
        this.lblIterationWhileDoColor.ForeColor = Color.Red;
        this.lblIterationWhileDoColor.Location = new Point(350, 431);
        this.lblIterationWhileDoColor.Margin = new Padding(6, 0, 6, 0);
        this.lblIterationWhileDoColor.Name = "lblIterationWhileDoColor";
        this.lblIterationWhileDoColor.Padding = new Padding(5);
        this.lblIterationWhileDoColor.Size = new Size(227, 23);
        this.lblIterationWhileDoColor.TabIndex = 14;
        this.lblIterationWhileDoColor.Text = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
        this.lblIterationWhileDoColor.Click += new EventHandler(this.lblIterationWhileDoColor_Click);

        this.lblOthersUsingEtc.AutoSize = true;
        this.lblOthersUsingEtc.Location = new Point(40, 513);
        this.lblOthersUsingEtc.Margin = new Padding(6, 0, 6, 0);
        this.lblOthersUsingEtc.Name = "lblOthersUsingEtc";
        this.lblOthersUsingEtc.Size = new Size(170, 25);
        this.lblOthersUsingEtc.TabIndex = 15;
        this.lblOthersUsingEtc.Text = "Other: using, etc";

        this.lblOthersUsingEtcColor.AutoSize = true;
        this.lblOthersUsingEtcColor.Cursor = Cursors.Hand;
        this.lblOthersUsingEtcColor.Font = new Font("Consolas", 4f);
        this.lblOthersUsingEtcColor.ForeColor = Color.Red;
        this.lblOthersUsingEtcColor.Location = new Point(351, 519);
        this.lblOthersUsingEtcColor.Margin = new Padding(6, 0, 6, 0);
        this.lblOthersUsingEtcColor.Name = "lblOthersUsingEtcColor";
        this.lblOthersUsingEtcColor.Padding = new Padding(5);
        this.lblOthersUsingEtcColor.Size = new Size(227, 23);
        this.lblOthersUsingEtcColor.TabIndex = 16;
        this.lblOthersUsingEtcColor.Text = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";
        this.lblOthersUsingEtcColor.Click += new EventHandler(this.lblOthersUsingEtcColor_Click);

        this.label8.AutoSize = true;
        this.label8.Location = new Point(6, 249);
        this.label8.Margin = new Padding(6, 0, 6, 0);
        this.label8.Name = "label8";
        this.label8.Size = new Size(429, 25);
        this.label8.TabIndex = 17;
        this.label8.Text = "Internal code structure i.e. statement blocks";

        this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.label1.Location = new Point(6, 6);
        this.label1.Margin = new Padding(6, 0, 6, 0);
        this.label1.Name = "label1";
        this.label1.Size = new Size(988, 84);
        this.label1.TabIndex = 18;
        this.label1.Text = "Use Alt+Click on a sample line to switch between solid and dashed line styles, and simple Click to change line color.";

        this.AutoScaleDimensions = new SizeF(192f, 192f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label8);
        this.Controls.Add(this.lblOthersUsingEtc);
        this.Controls.Add(this.lblOthersUsingEtcColor);
        this.Controls.Add(this.lblIterationWhileDo);
        this.Controls.Add(this.lblIterationWhileDoColor);
        this.Controls.Add(this.lblSelectionSwitchColor);
        this.Controls.Add(this.lblSelectionSwitch);
        this.Controls.Add(this.lblTypeBodies);
        this.Controls.Add(this.lblTypeBodiesColor);
        this.Controls.Add(this.lblMemberBodies);
        this.Controls.Add(this.lblMemberBodiesColor);
        this.Controls.Add(this.lblExcHandlingTry);
        this.Controls.Add(this.lblExcHandlingTryColor);
        this.Controls.Add(this.lblSelectionIfElse);
        this.Controls.Add(this.lblSelectionIfElseColor);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.lblIterationFor);
        this.Controls.Add(this.lblIterationForColor);
        this.Margin = new Padding(4);
        this.MaximumSize = new Size(1000, 700);
        this.MinimumSize = new Size(1000, 700);
        this.Name = "CFLColorAndStyle";
        this.Size = new Size(1000, 700);
        this.Load += new EventHandler(this.PerformRefresh);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
