/*
 * Draws coloured vertical branch lines beside code blocks in a WPF text view, plus labels, a hover
 * highlight and click actions to collapse or emphasize a block. Refresh copies user settings into
 * fields and builds per-kind brush and dash tables. OnSpanChanged gathers the visible span, its
 * first and last line numbers, the tracker's nodes, typefaces and hint text into a RenderState. It
 * then queues that state's Render on the canvas dispatcher. CollectNodes walks a node tree
 * recursively and turns each visible multi-line block into a CodeMapNode with anchor points. Mouse
 * handlers on Line elements tagged with a CodeMapNode read the caret node lists and the collapser
 * data shared through the buffer's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using SyvoRix.CodeSMART.Features.EVE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Outlining;


internal sealed partial class BranchLineLayer : AdornmentLayerBase
{
    /// <summary>
    /// Dash pattern used for every kind whose dashed setting is on, and for long connector lines of
    /// a node that is not emphasized. One instance is shared by all of them.
    /// </summary>
    private readonly DoubleCollection shortDashes = new DoubleCollection { 3, 2, 3, 2 };
    private readonly DoubleCollection longDashes = new DoubleCollection { 5, 2, 5, 2 };
    /// <summary>
    /// Canvas added with owner-controlled positioning; the hover highlight rectangle is added to
    /// and removed from it.
    /// </summary>
    private readonly Canvas ownerCanvas;
    /// <summary>
    /// Canvas added as a viewport-relative adornment, with its top pinned to the viewport top when
    /// it is added.
    /// </summary>
    private readonly Canvas viewportCanvas;
    private readonly SolidColorBrush transparentBrush = new SolidColorBrush(Colors.Transparent);
    private readonly BufferMethodTracker methodTracker;
    /// <summary>
    /// Read once in the constructor. PositionHighlight uses it to pad the highlight band by half a
    /// line above and below.
    /// </summary>
    private double lineHeight;
    private SolidColorBrush defaultBrush;
    private bool enabled;
    private bool showMethodBodies;
    private bool showTypeBodies;
    private bool showTryCatch;
    private ITextCaret caret;
    /// <summary>
    /// The three caret lists are recreated empty on each OnSpanChanged. The mouse handlers and
    /// ApplyEmphasis check membership in them to decide whether a node keeps full opacity.
    /// </summary>
    private List<CodeMapNode> caretInnerNodes;
    private List<CodeMapNode> caretOuterNodes;
    private List<CodeMapNode> caretNodes;
    /// <summary>
    /// Label opacity for nodes that are neither hovered nor emphasized, as a 0 to 1 fraction of the
    /// percent setting.
    /// </summary>
    private double labelOpacity;
    /// <summary>
    /// Opacity of lines that are not emphasized; derived in Refresh from the caret emphasis amount.
    /// </summary>
    private double dimmedOpacity;
    private FontFamily labelFontFamily;
    private readonly RotateTransform verticalLabelTransform = new RotateTransform(-90);
    private bool topOfViewLabels;
    private double topOfViewLabelsFontSize;
    private bool grayLabels;
    private double superEmphasisThickness;
    private bool superEmphasisEnabled;
    private bool collapserEnabled;
    private int caretEmphasisAmount;
    private bool caretEmphasisPropagation;
    private bool collapseOnDoubleClick;
    private readonly DispatcherPriority renderPriority = DispatcherPriority.Render;
    /// <summary>
    /// Shared through the text buffer's property bag under a fixed key, so every holder of that key
    /// on the same buffer works on the same list.
    /// </summary>
    private List<CollapsibleRegion> collapserData;
    private Rectangle highlightRectangle;
    private Ellipse upperMarker;
    private Ellipse lowerMarker;
    /// <summary>
    /// Both tables are rebuilt on each Refresh and stay null until it first runs.
    /// </summary>
    private Dictionary<BranchKind, SolidColorBrush> branchBrushes;
    private Dictionary<BranchKind, DoubleCollection> branchDashes;
    /// <summary>
    /// Starts at -1 until SetCachedScrollOffset stores a value.
    /// </summary>
    private double cachedScrollOffset = -1;
    /// <summary>
    /// Regions found by a collapse click are appended here; the shown code only adds to this list.
    /// </summary>
    private readonly List<ICollapsible> trackedCollapsibles = new List<ICollapsible>();
    /// <summary>
    /// Maps a node's comment category to the line kind that picks its brush and dash pattern.
    /// Several categories share one kind; for example If, ElseIf, Else and Conditional all draw as
    /// SelectionIf. CollectNodes uses TryGetValue, so an unmapped category gets the enum's default
    /// value.
    /// </summary>
    private readonly Dictionary<CommentCategory, BranchKind> categoryKinds = new Dictionary<CommentCategory, BranchKind>
    {
        { CommentCategory.Type, BranchKind.TypeBody },
        { CommentCategory.Property, BranchKind.MemberBody },
        { CommentCategory.Method, BranchKind.MemberBody },
        { CommentCategory.Event, BranchKind.MemberBody },
        { CommentCategory.Accessor, BranchKind.MemberBody },
        { CommentCategory.If, BranchKind.SelectionIf },
        { CommentCategory.ElseIf, BranchKind.SelectionIf },
        { CommentCategory.Else, BranchKind.SelectionIf },
        { CommentCategory.Conditional, BranchKind.SelectionIf },
        { CommentCategory.Switch, BranchKind.SelectionSwitch },
        { CommentCategory.Case, BranchKind.SelectionSwitch },
        { CommentCategory.Default, BranchKind.SelectionSwitch },
        { CommentCategory.Do, BranchKind.IterationWhileDo },
        { CommentCategory.DoUntil, BranchKind.IterationWhileDo },
        { CommentCategory.DoLoop, BranchKind.IterationWhileDo },
        { CommentCategory.While, BranchKind.IterationWhileDo },
        { CommentCategory.DoWhile, BranchKind.IterationWhileDo },
        { CommentCategory.For, BranchKind.IterationFor },
        { CommentCategory.ForEach, BranchKind.IterationFor },
        { CommentCategory.ForNext, BranchKind.IterationFor },
        { CommentCategory.Try, BranchKind.ExceptionHandling },
        { CommentCategory.Catch, BranchKind.ExceptionHandling },
        { CommentCategory.Finally, BranchKind.ExceptionHandling },
        { CommentCategory.ExceptionFilter, BranchKind.ExceptionHandling },
        { CommentCategory.Using, BranchKind.Other },
        { CommentCategory.Lock, BranchKind.Other }
    };

    /// <summary>
    /// The canvases are created before the Add…Adornment calls because those methods hand the
    /// fields to the adornment layer. Settings-derived fields keep their defaults until Refresh
    /// runs, and OnSpanChanged returns at once while enabled is still false.
    /// </summary>
    public BranchLineLayer(IWpfTextView view, FlagSet flags, IEditorOperations editorOperations, IOutliningManager outlining, BufferMethodTracker tracker) : base("CS14BlockEnhancerAdornmentLayer", view, flags, editorOperations, outlining)
    {
        caret = GetTextView().Caret;
        methodTracker = tracker;
        lineHeight = GetTextView().LineHeight;
        // Returns the list already stored on the buffer if one exists; otherwise it stores a new
        // empty one.
        collapserData = GetTextView().TextBuffer.Properties.GetOrCreateSingletonProperty("CS14CollapserData", () => new List<CollapsibleRegion>());
        viewportCanvas = new Canvas();
        AddViewportAdornment();
        ownerCanvas = new Canvas();
        AddOwnerAdornment();
        highlightRectangle = new Rectangle();
        upperMarker = new Ellipse();
        lowerMarker = new Ellipse();
        ApplyOpacity();
    }

    //-----------------------------------------------------------------------//

    private void ApplyOpacity()
    {
        // The setting is a percentage, so 60 gives an opacity of 0.6 on both canvases.
        ownerCanvas.Opacity = viewportCanvas.Opacity = Settings.Default.EVE_BranchLinesOpacity / 100d;
    }

    //-----------------------------------------------------------------------//

    public override void AttachTagger(FlagSet flags)
    {
        base.AttachTagger(flags);

        ApplyOpacity();

        // Queued at Render priority ahead of the OnSpanChanged call below. Render is queued at the
        // same priority afterwards, so the dispatcher clears the old drawing before it draws the
        // new one.
        ownerCanvas.Dispatcher.BeginInvoke(renderPriority, new Action(TryClearCanvases));
        // The span argument is not read by OnSpanChanged, which takes the visible span from the
        // view itself, so a default span is enough here.
        OnSpanChanged(default(SnapshotSpan));
    }

    //-----------------------------------------------------------------------//

    public override void Refresh()
    {
        enabled = Settings.Default.EVE_BranchLinesEnabled;
        showTypeBodies = Settings.Default.EVE_BranchLinesAlsoForTypeBodies;
        showMethodBodies = Settings.Default.EVE_BranchLinesAlsoForMethodBodies;
        showTryCatch = Settings.Default.EVE_BranchLinesAlsoForTryCatch;
        caretEmphasisAmount = Settings.Default.EVE_BranchLinesCaretEmphasisAmount;
        collapseOnDoubleClick = Settings.Default.EVE_CFL_CollapseAtDoubleClick;
        // With an amount of 4, lines dim to 0.25, and in a dark theme to 0.375 after the 1.5
        // boost. An amount of 1 gives 1, which is not boosted. An amount of 0 gives positive
        // infinity, because the division is done in double.
        dimmedOpacity = 1d / caretEmphasisAmount;
        if (ThemeHelper.IsDarkTheme() && dimmedOpacity < 1d)
        {
            dimmedOpacity *= 1.5;
        }
        labelOpacity = Settings.Default.EVE_BranchLineLabelsOpacity / 100d;
        caretEmphasisPropagation = Settings.Default.EVE_BranchLinesCaretEmphasisPropagation;
        superEmphasisEnabled = Settings.Default.EVE_BranchLinesSuperEmphasis;
        collapserEnabled = Settings.Default.EVE_CFL_CollapserEnabled;

        // Exactly one of the two theme branches below assigns all eight brushes.
        SolidColorBrush typeBrush, memberBrush, ifBrush, switchBrush, forBrush, whileBrush, exceptionBrush, otherBrush;

        int oversize = Settings.Default.EVE_BranchLinesSuperEmphasisOversize;
        // An oversize of 300 gives a thickness of 3; any other value gives 2.
        superEmphasisThickness = oversize == 300 ? 3 : 2;
        topOfViewLabels = Settings.Default.EVE_BranchLinesTopOfViewLabels;
        topOfViewLabelsFontSize = Settings.Default.EVE_BranchLinesTopOfViewLabelsFontSize;
        grayLabels = Settings.Default.EVE_BranchLineLabelsGray;
        labelFontFamily = PackageServices.GetEditorFontFamily();
        // Each brush is built from three byte settings (red, green, blue); the _DK set is for dark
        // themes and the _LT set for light ones.
        if (ThemeHelper.IsDarkTheme())
        {
            typeBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_TypeBodiesColorR_DK, Settings.Default.EVE_CFL_TypeBodiesColorG_DK, Settings.Default.EVE_CFL_TypeBodiesColorB_DK));
            memberBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_MemberBodiesColorR_DK, Settings.Default.EVE_CFL_MemberBodiesColorG_DK, Settings.Default.EVE_CFL_MemberBodiesColorB_DK));
            forBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_IterationForColorR_DK, Settings.Default.EVE_CFL_IterationForColorG_DK, Settings.Default.EVE_CFL_IterationForColorB_DK));
            whileBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_IterationWhileDoColorR_DK, Settings.Default.EVE_CFL_IterationWhileDoColorG_DK, Settings.Default.EVE_CFL_IterationWhileDoColorB_DK));
            ifBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_SelectionIfColorR_DK, Settings.Default.EVE_CFL_SelectionIfColorG_DK, Settings.Default.EVE_CFL_SelectionIfColorB_DK));
            switchBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_SelectionSwitchColorR_DK, Settings.Default.EVE_CFL_SelectionSwitchColorG_DK, Settings.Default.EVE_CFL_SelectionSwitchColorB_DK));
            exceptionBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_ExcHandlingColorR_DK, Settings.Default.EVE_CFL_ExcHandlingColorG_DK, Settings.Default.EVE_CFL_ExcHandlingColorB_DK));
            otherBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_OthersUsingEtcColorR_DK, Settings.Default.EVE_CFL_OthersUsingEtcColorG_DK, Settings.Default.EVE_CFL_OthersUsingEtcColorB_DK));
        }
        else
        {
            typeBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_TypeBodiesColorR_LT, Settings.Default.EVE_CFL_TypeBodiesColorG_LT, Settings.Default.EVE_CFL_TypeBodiesColorB_LT));
            memberBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_MemberBodiesColorR_LT, Settings.Default.EVE_CFL_MemberBodiesColorG_LT, Settings.Default.EVE_CFL_MemberBodiesColorB_LT));
            forBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_IterationForColorR_LT, Settings.Default.EVE_CFL_IterationForColorG_LT, Settings.Default.EVE_CFL_IterationForColorB_LT));
            whileBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_IterationWhileDoColorR_LT, Settings.Default.EVE_CFL_IterationWhileDoColorG_LT, Settings.Default.EVE_CFL_IterationWhileDoColorB_LT));
            ifBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_SelectionIfColorR_LT, Settings.Default.EVE_CFL_SelectionIfColorG_LT, Settings.Default.EVE_CFL_SelectionIfColorB_LT));
            switchBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_SelectionSwitchColorR_LT, Settings.Default.EVE_CFL_SelectionSwitchColorG_LT, Settings.Default.EVE_CFL_SelectionSwitchColorB_LT));
            exceptionBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_ExcHandlingColorR_LT, Settings.Default.EVE_CFL_ExcHandlingColorG_LT, Settings.Default.EVE_CFL_ExcHandlingColorB_LT));
            otherBrush = new SolidColorBrush(Color.FromRgb(Settings.Default.EVE_CFL_OthersUsingEtcColorR_LT, Settings.Default.EVE_CFL_OthersUsingEtcColorG_LT, Settings.Default.EVE_CFL_OthersUsingEtcColorB_LT));
        }

        // The member brush is used as the default even when member bodies are switched off and
        // drawn transparent.
        defaultBrush = memberBrush;
        // Kinds that are switched off still get an entry, holding a transparent brush, so a lookup
        // for them always succeeds. Only type bodies, member bodies and exception handling can be
        // switched off this way.
        branchBrushes = new Dictionary<BranchKind, SolidColorBrush>
        {
            { BranchKind.TypeBody, showTypeBodies ? typeBrush : new SolidColorBrush(Colors.Transparent) },
            { BranchKind.MemberBody, showMethodBodies ? memberBrush : new SolidColorBrush(Colors.Transparent) },
            { BranchKind.SelectionIf, ifBrush },
            { BranchKind.SelectionSwitch, switchBrush },
            { BranchKind.IterationFor, forBrush },
            { BranchKind.IterationWhileDo, whileBrush },
            { BranchKind.ExceptionHandling, showTryCatch ? exceptionBrush : new SolidColorBrush(Colors.Transparent) },
            { BranchKind.Other, otherBrush }
        };
        // A kind whose dashed setting is off maps to null, which WPF draws as a solid stroke.
        branchDashes = new Dictionary<BranchKind, DoubleCollection>
        {
            { BranchKind.TypeBody, Settings.Default.EVE_CFL_TypeBodiesLineDashed ? shortDashes : null },
            { BranchKind.MemberBody, Settings.Default.EVE_CFL_MemberBodiesLineDashed ? shortDashes : null },
            { BranchKind.SelectionIf, Settings.Default.EVE_CFL_SelectionIfLineDashed ? shortDashes : null },
            { BranchKind.SelectionSwitch, Settings.Default.EVE_CFL_SelectionSwitchLineDashed ? shortDashes : null },
            { BranchKind.IterationFor, Settings.Default.EVE_CFL_IterationForLineDashed ? shortDashes : null },
            { BranchKind.IterationWhileDo, Settings.Default.EVE_CFL_IterationWhileDoLineDashed ? shortDashes : null },
            { BranchKind.ExceptionHandling, Settings.Default.EVE_CFL_ExcHandlingLineDashed ? shortDashes : null },
            { BranchKind.Other, Settings.Default.EVE_CFL_OthersUsingEtcLineDashed ? shortDashes : null }
        };
        // Called after every field is updated, so the base class works with the new values.
        base.Refresh();
    }

    //-----------------------------------------------------------------------//

    private void AddOwnerAdornment()
    {
        // An owner-controlled adornment stays until it is removed. The removal callback re-adds
        // it, so the canvas stays in the layer.
        adornmentLayer.AddAdornment(AdornmentPositioningBehavior.OwnerControlled, default(SnapshotSpan?), null, ownerCanvas, OnOwnerAdornmentRemoved);
    }

    //-----------------------------------------------------------------------//

    private void AddViewportAdornment()
    {
        // Viewport-relative adornments scroll with the viewport, so the canvas top is set to the
        // current viewport top.
        adornmentLayer.AddAdornment(AdornmentPositioningBehavior.ViewportRelative, default(SnapshotSpan?), null, viewportCanvas, OnViewportAdornmentRemoved);
        Canvas.SetTop(viewportCanvas, GetTextView().ViewportTop);
    }

    //-----------------------------------------------------------------------//

    private void OnOwnerAdornmentRemoved(object tag, UIElement element)
    {
        // Re-adds the owner canvas as soon as the layer removes it.
        AddOwnerAdornment();
    }

    //-----------------------------------------------------------------------//

    private void OnViewportAdornmentRemoved(object tag, UIElement element)
    {
        // Re-adds the viewport canvas and sets its top again to the current viewport top.
        AddViewportAdornment();
    }

    //-----------------------------------------------------------------------//

    private void ClearCanvases()
    {
        ownerCanvas.Children.Clear();
        viewportCanvas.Children.Clear();
    }

    //-----------------------------------------------------------------------//

    public override void ClearAdornments()
    {
        // The clear is queued on the UI dispatcher, not run inline, so it takes its turn with
        // queued Render calls at the same priority.
        ownerCanvas.Dispatcher.BeginInvoke(renderPriority, new Action(ClearCanvasesLogged));
        base.ClearAdornments();
    }
    //-----------------------------------------------------------------------//

    public override void OnSpanChanged(SnapshotSpan span)
    {
        // All drawing is skipped while branch lines are disabled or Refresh has not yet run.
        if (!enabled)
        {
            return;
        }

        try
        {
            RenderState state = new RenderState();
            state.Owner = this;

            ITextSnapshot snapshot = GetTextView().TextBuffer.CurrentSnapshot;

            IWpfTextViewLineCollection lines = null;

            // Reading the view lines, or translating the formatted span below, can throw while the
            // view is not in a usable state. The update is then dropped without logging.
            try
            {
                lines = GetTextView().TextViewLines;
            }
            catch
            {
                return;
            }

            try
            {
                state.VisibleSpan = lines.FormattedSpan.TranslateTo(snapshot, SpanTrackingMode.EdgeExclusive);
            }
            catch
            {
                return;
            }

            // First and last visible lines as buffer line numbers. CollectNodes uses them to place
            // the ends of blocks that start above or end below the viewport.
            state.FirstLine = snapshot.GetLineNumberFromPosition(lines.FirstVisibleLine.Start.Position);
            state.LastLine = snapshot.GetLineNumberFromPosition(lines.LastVisibleLine.Start.Position);
            // Blocks overlapping the visible span, as found by the shared method tracker.
            state.Segments = methodTracker.FindNodesInSpan(state.VisibleSpan);

            caretNodes = new List<CodeMapNode>();
            caretOuterNodes = new List<CodeMapNode>();
            caretInnerNodes = new List<CodeMapNode>();
            // Both typefaces are italic and differ only in weight.
            state.ItalicTypeface = new Typeface(labelFontFamily, FontStyles.Italic, FontWeights.Normal, FontStretches.Normal);
            state.BoldTypeface = new Typeface(labelFontFamily, FontStyles.Italic, FontWeights.Bold, FontStretches.Normal);
            state.LabelMaxWidth = 100d;
            // With both features on and double-click collapse, the hint becomes a newline followed
            // by "Double-Click to collapse, Alt + Click to emphasize". With only emphasis on, it
            // is a newline and "Alt + Click to emphasize". With neither, it is empty.
            string emphasizeHint = superEmphasisEnabled ? "Alt + Click to emphasize" : string.Empty;
            string collapseHint = collapserEnabled ? collapseOnDoubleClick ? "Double-Click to collapse" : "Click to collapse" : string.Empty;
            StringBuilder hint = new StringBuilder();
            if (emphasizeHint.Length + collapseHint.Length > 0)
            {
                hint.Append('\n');
                if (collapseHint.Length > 0)
                {
                    hint.Append(collapseHint);
                    if (emphasizeHint.Length > 0)
                    {
                        hint.Append(", ");
                        hint.Append(emphasizeHint);
                    }
                }
                else if (emphasizeHint.Length > 0)
                {
                    hint.Append(emphasizeHint);
                }
            }
            state.LabelText = hint.ToString();
            // Drawing runs later on the UI thread at Render priority, using the state built here.
            ownerCanvas.Dispatcher.BeginInvoke(renderPriority, new Action(state.Render));
        }
        catch (Exception ex)
        {
            // Any other failure while building the state is logged, and this update is dropped.
            DebugLog.LogException(ex);
        }
    }

    //-----------------------------------------------------------------------//

    private void OnLineMouseDown(object sender, MouseButtonEventArgs args)
    {
        try
        {
            Line line = sender as Line;
            if (line == null)
            {
                return;
            }

            // Only lines whose Tag is a CodeMapNode react; other senders are ignored.
            CodeMapNode node = line.Tag as CodeMapNode;
            if (node != null)
            {
                HighlightNode style = node.GetStyle();

                if (ModifierKeys2.IsAltDown())
                {
                    // A single Alt+Click toggles emphasis; double Alt+Clicks and clicks while
                    // emphasis is disabled do nothing and leave the event unhandled.
                    if (args.ClickCount == 1 && superEmphasisEnabled)
                    {
                        style.SetIsExpanded(!style.GetIsExpanded());
                        // Emphasized lines use the oversize thickness of 2 or 3; otherwise the
                        // thickness is 1.
                        double thickness = style.GetIsExpanded() ? superEmphasisThickness : 1;
                        node.GetConnector().StrokeThickness = thickness;
                        // Emphasized lines are solid. Otherwise the dash pattern of the node's
                        // kind is restored, which stays null if the kind has no entry.
                        DoubleCollection dashes = null;
                        if (!style.GetIsExpanded())
                        {
                            branchDashes.TryGetValue(node.GetOwner(), out dashes);
                        }
                        node.GetConnector().StrokeDashArray = dashes;
                        // The line stays fully opaque while emphasized, hovered, or in the caret
                        // or caret-outer lists; otherwise it dims.
                        double opacity = style.GetIsExpanded() || caretOuterNodes.Contains(node) || caretNodes.Contains(node) || line.IsMouseOver ? 1d : dimmedOpacity;
                        node.GetConnector().Opacity = opacity;
                        foreach (Line connectorLine in node.GetConnectorLines())
                        {
                            // Connector lines longer than 4 units horizontally count as long and
                            // are the only ones dashed when the node is not emphasized.
                            bool isLong = connectorLine.X2 - connectorLine.X1 > 4;
                            connectorLine.Opacity = opacity;
                            // While emphasized, each connector starts one unit left of the main
                            // connector's X1.
                            connectorLine.X1 = node.GetConnector().X1 - (style.GetIsExpanded() ? 1 : 0);
                            connectorLine.StrokeDashArray = isLong && !style.GetIsExpanded() ? shortDashes : null;
                            connectorLine.StrokeThickness = thickness;
                        }
                        if (node.GetLabel() != null)
                        {
                            node.GetLabel().FontWeight = style.GetIsExpanded() ? FontWeights.Bold : FontWeights.Normal;
                        }
                        // Marking the event handled stops it from reaching the editor as a normal
                        // click.
                        args.Handled = true;
                    }
                }
                else if (collapserEnabled)
                {
                    // The click count must match the configured gesture: 2 for double-click
                    // collapse, otherwise 1.
                    if ((args.ClickCount == 2 && collapseOnDoubleClick) || (args.ClickCount == 1 && !collapseOnDoubleClick))
                    {
                        // The region is looked up only while the node has none stored. A found
                        // region is kept on the node and reused by later clicks.
                        if (node.GetCollapsible() == null)
                        {
                            int index = -1;
                            double mouseY = args.GetPosition(ownerCanvas).Y;
                            // Picks the last entry whose Y lies above the pointer. With entries at
                            // Y 10, 30 and 50 and the pointer at 35, index becomes 1. A pointer at
                            // or above the first entry leaves -1, and nothing is looked up. The
                            // early break assumes the entries are in ascending Y order.
                            for (int i = 0; i < node.GetEntries().Count; i++)
                            {
                                SearchRequest entry = node.GetEntries()[i];
                                if (mouseY <= entry.GetPosition().Y)
                                {
                                    break;
                                }
                                else
                                {
                                    index = i;
                                }
                            }
                            if (index > -1)
                            {
                                CollapseTarget target = new CollapseTarget();
                                target.Owner = this;
                                target.Anchor = node.GetEntries()[index];
                                // A region is recorded for this anchor, unless an earlier click
                                // recorded it, and the collapser tagger is told about the change.
                                // The tagger then produces the outlining tag that GetAllRegions is
                                // expected to find.
                                SnapshotSpan anchorSpan = target.Anchor.GetSpan();
                                if (!collapserData.Exists(data => data.Span.TranslateTo(anchorSpan.Snapshot, SpanTrackingMode.EdgeExclusive) == anchorSpan))
                                {
                                    collapserData.Add(new CollapsibleRegion(anchorSpan, target.Anchor.GetText(), target.Anchor.GetLabel()));
                                }
                                // The tagger is found through the buffer property "CS14Collapser".
                                // If it is absent, no change is raised, and the lookup below may
                                // find no region.
                                OutliningTagger tagger = null;
                                if (GetTextView().TextBuffer.Properties.TryGetProperty("CS14Collapser", out tagger))
                                {
                                    tagger.RaiseTagsChanged(target.Anchor.GetSpan());
                                }
                                ICollapsible region = null;
                                // Candidate outlining regions over the anchor span; target.IsMatch
                                // picks the one that belongs to this anchor.
                                var regions = outliningManager.GetAllRegions(target.Anchor.GetSpan());
                                if (regions != null)
                                {
                                    try
                                    {
                                        // First throws when nothing matches. The region then stays
                                        // null on the node, so the next click looks it up again.
                                        region = regions.First(target.IsMatch);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                    // May store null, which makes the next click repeat the
                                    // lookup.
                                    node.SetCollapsible(region);
                                    if (region != null)
                                    {
                                        trackedCollapsibles.Add(region);
                                    }
                                }
                            }
                        }
                        // Toggles the region: a collapsed one is expanded through its ICollapsed
                        // form, and an expanded one is collapsed.
                        if (node.GetCollapsible() != null)
                        {
                            if (node.GetCollapsible().IsCollapsed)
                            {
                                ICollapsed collapsed = node.GetCollapsible() as ICollapsed;
                                if (collapsed != null)
                                {
                                    outliningManager.Expand(collapsed);
                                }
                            }
                            else
                            {
                                outliningManager.TryCollapse(node.GetCollapsible());
                            }
                        }
                        // The click is handled whenever it matches the gesture, even if no region
                        // was found.
                        args.Handled = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    //-----------------------------------------------------------------------//

    private void OnLineMouseEnter(object sender, MouseEventArgs args)
    {
        try
        {
            Line line = sender as Line;
            if (line == null)
            {
                return;
            }
            CodeMapNode node = line.Tag as CodeMapNode;
            if (node != null)
            {
                // The hover flag is read by ApplyEmphasis when it works out label opacity.
                node.IsMouseOver = true;
                SetNodeOpacity(node, 1, 1);
                PositionHighlight(node, args);
                // The highlight is tinted with the line's own colour at 0.1 or 0.05 opacity in
                // dark or light themes, or filled gray at 0.2 or 0.1.
                if (Settings.Default.EVE_CFL_HighlighterUsesLineColor)
                {
                    highlightRectangle.Fill = node.GetConnector().Stroke;
                    highlightRectangle.Opacity = ThemeHelper.IsDarkTheme() ? 0.1 : 0.05;
                }
                else
                {
                    highlightRectangle.Fill = new SolidColorBrush(Colors.Gray);
                    highlightRectangle.Opacity = ThemeHelper.IsDarkTheme() ? 0.2 : 0.1;
                }
                // The rectangle is taken off the canvas again in OnLineMouseLeave.
                ownerCanvas.Children.Add(highlightRectangle);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    //-----------------------------------------------------------------------//

    private void OnLineMouseMove(object sender, MouseEventArgs args)
    {
        try
        {
            Line line = sender as Line;
            if (line == null)
            {
                return;
            }
            CodeMapNode node = line.Tag as CodeMapNode;
            if (node != null)
            {
                PositionHighlight(node, args);
            }
            // Any open tooltip is closed as soon as the pointer moves along the line.
            ToolTip toolTip = line.ToolTip as ToolTip;
            if (toolTip != null && toolTip.IsOpen)
            {
                toolTip.IsOpen = false;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    //-----------------------------------------------------------------------//

    private void PositionHighlight(CodeMapNode node, MouseEventArgs args)
    {
        // The band spans from the last entry above the pointer down to the next entry. It falls
        // back to the connector's own ends. With entries at 100, 160 and 220, a line height of 20
        // and the pointer at 120, top is 100 and bottom is 160 - 20 = 140. The rectangle then
        // starts at 90 and is 60 high. With the pointer at 170, bottom is the last entry, 220,
        // taken without subtraction.
        double top = node.GetConnector().Y1;
        double bottom = node.GetConnector().Y2;
        double mouseY = args.GetPosition(ownerCanvas).Y;
        for (int i = 0; i < node.GetEntries().Count; i++)
        {
            SearchRequest entry = node.GetEntries()[i];
            if (mouseY > entry.GetPosition().Y)
            {
                top = entry.GetPosition().Y;
            }
            else
            {
                bottom = entry.GetPosition().Y - (i == node.GetEntries().Count - 1 ? 0 : lineHeight);
                break;
            }
        }
        // The highlight spans the full viewport width, whatever the horizontal scroll position.
        Canvas.SetLeft(highlightRectangle, GetTextView().ViewportLeft);
        Canvas.SetTop(highlightRectangle, top - lineHeight / 2);
        highlightRectangle.Width = GetTextView().ViewportWidth;
        highlightRectangle.Height = bottom - top + lineHeight;
    }

    //-----------------------------------------------------------------------//

    private void PositionMarkers(CodeMapNode node, MouseEventArgs args)
    {
        // Works out the same band as PositionHighlight and places two 10-unit circles centred on
        // the connector's X1.
        lowerMarker.Width = lowerMarker.Height = upperMarker.Width = upperMarker.Height = 10;
        double top = node.GetConnector().Y1;
        double bottom = node.GetConnector().Y2;
        double mouseY = args.GetPosition(ownerCanvas).Y;
        for (int i = 0; i < node.GetEntries().Count; i++)
        {
            SearchRequest entry = node.GetEntries()[i];
            if (mouseY > entry.GetPosition().Y)
            {
                top = entry.GetPosition().Y;
            }
            else
            {
                bottom = entry.GetPosition().Y - (i == node.GetEntries().Count - 1 ? 0 : lineHeight);
                break;
            }
        }
        Canvas.SetLeft(upperMarker, node.GetConnector().X1 - 5);
        Canvas.SetLeft(lowerMarker, node.GetConnector().X1 - 5);
        // Each circle is centred 10 units above or below the band's middle; for example, top 100
        // and bottom 140 put the circle centres at 110 and 130.
        Canvas.SetTop(upperMarker, (top + bottom) / 2 - 10 - 5);
        Canvas.SetTop(lowerMarker, (top + bottom) / 2 + 10 - 5);
    }

    //-----------------------------------------------------------------------//

    private void OnLineMouseLeave(object sender, MouseEventArgs args)
    {
        try
        {
            Line line = sender as Line;
            if (line == null)
            {
                return;
            }
            CodeMapNode node = line.Tag as CodeMapNode;
            if (node != null)
            {
                node.IsMouseOver = false;
                // Once the pointer leaves, the line stays fully opaque only if it is emphasized,
                // or in the caret list, or in the caret inner or outer lists while propagation is
                // on. Otherwise it dims.
                double lineOpacity = node.GetStyle().GetIsExpanded() || ((caretOuterNodes.Contains(node) || caretInnerNodes.Contains(node)) && caretEmphasisPropagation) || caretNodes.Contains(node) ? 1d : dimmedOpacity;
                // Label text returns to labelOpacity unless the node is emphasized or, with
                // propagation on, in the caret inner or outer lists.
                double textOpacity = node.IsMouseOver || node.GetStyle().GetIsExpanded() || ((caretOuterNodes.Contains(node) || caretInnerNodes.Contains(node)) && caretEmphasisPropagation) ? 1d : labelOpacity;
                SetNodeOpacity(node, lineOpacity, textOpacity);
                ownerCanvas.Children.Remove(highlightRectangle);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    //-----------------------------------------------------------------------//

    private void SetNodeOpacity(CodeMapNode node, double lineOpacity, double textOpacity)
    {
        // The main connector, each of its connector lines and the label (when present) all take
        // the same opacities.
        node.GetConnector().Opacity = lineOpacity;
        foreach (Line connectorLine in node.GetConnectorLines())
        {
            connectorLine.Opacity = lineOpacity;
        }
        if (node.GetLabel() != null)
        {
            node.GetLabel().Opacity = textOpacity;
        }
    }

    //-----------------------------------------------------------------------//

    private void ApplyEmphasis(List<CodeMapNode> nodes)
    {
        // Puts the given nodes' lines at full opacity. Their labels are full only when hovered,
        // emphasized or in the caret inner or outer lists, and null entries are skipped.
        foreach (CodeMapNode node in nodes)
        {
            if (node != null)
            {
                SetNodeOpacity(node, 1, node.IsMouseOver || node.GetStyle().GetIsExpanded() || caretInnerNodes.Contains(node) || caretOuterNodes.Contains(node) ? 1d : labelOpacity);
            }
        }
    }

    //-----------------------------------------------------------------------//

    private void CollectNodes(IEventDeclaration parent, SnapshotSpan span, int firstLine, int lastLine, ref List<CodeMapNode> nodes)
    {
        // Recursion happens at the bottom of each loop pass, so a node's children are visited even
        // when the node itself is outside the span.
        double padding = 3d;
        foreach (HighlightNode node in parent.GetEntries())
        {
            // Stops at once if the view closes or the buffer moves on to a new snapshot. Outer
            // recursion levels hit the same check on their next pass.
            if (GetTextView().IsClosed)
            {
                return;
            }
            ITextSnapshot snapshot = span.Snapshot;
            if (snapshot != GetTextView().TextBuffer.CurrentSnapshot)
            {
                return;
            }
            SnapshotSpan nodeSpan = node.GetContentSpan().TranslateTo(snapshot, SpanTrackingMode.EdgeExclusive);
            if (span.IntersectsWith(nodeSpan))
            {
                IWpfTextViewLine startLine = GetTextView().GetTextViewLineContainingBufferPosition(nodeSpan.Start);
                IWpfTextViewLine endLine = GetTextView().GetTextViewLineContainingBufferPosition(nodeSpan.End);
                List<SearchRequest> anchors = new List<SearchRequest>();
                SnapshotPoint lineStart = TextViewHelpers.GetLineStartPoint(startLine, snapshot);
                // labelX sits 5 units left of the block's first character. Anchor points are
                // placed at labelX + padding, which is 2 units left of that character.
                double labelX = startLine.GetCharacterBounds(lineStart).Left - padding - 2;

                // Returns the vertical centre of a visible line. For a line off screen, it returns
                // a Y extrapolated beyond the viewport. As a side effect, each call appends one
                // anchor, so the two calls below add anchors for the block's start and end.
                Func<IWpfTextViewLine, double> computeLabelY = line =>
                {
                    double y = 0d;
                    bool hidden = false;
                    if (line.VisibilityState != VisibilityState.Unattached)
                    {
                        // The middle of the text row: the line's bottom minus half its text
                        // height.
                        y = line.Bottom - line.TextHeight / 2;
                    }
                    else
                    {
                        hidden = true;
                        int lineNumber = snapshot.GetLineNumberFromPosition(line.Start.Position);
                        if (lineNumber <= firstLine)
                        {
                            int startNumber = snapshot.GetLineNumberFromPosition(nodeSpan.Start);
                            y = GetTextView().ViewportTop - (firstLine - startNumber) * line.Height;
                        }
                        else if (lineNumber >= lastLine)
                        {
                            int endNumber = snapshot.GetLineNumberFromPosition(nodeSpan.End);
                            y = GetTextView().ViewportBottom + (endNumber - lastLine) * line.Height;
                        }
                    }
                    Point position = new Point(labelX + padding, y);
                    // With markers present, the first marker supplies the anchor's span and text.
                    // Otherwise the whole node does.
                    if (node.GetMarkers().Count > 0)
                    {
                        anchors.Add(new SearchRequest(hidden, position, node.GetMarkers()[0].GetSpan(), node.GetMarkers()[0].GetEllipsis(), node.GetMarkers()[0].GetSpanText()));
                    }
                    else
                    {
                        anchors.Add(new SearchRequest(hidden, position, node.GetFullSpan(), node.GetTitle(), node.GetKeyword()));
                    }
                    return y;
                };

                double topY = computeLabelY(startLine);
                double bottomY = computeLabelY(endLine);

                if (node.GetMarkers().Count > 0)
                {
                    // Starts at 1 because marker 0 already supplied the start and end anchors
                    // above.
                    for (int i = 1; i < node.GetMarkers().Count; i++)
                    {
                        PreviewItem marker = node.GetMarkers()[i];
                        SnapshotPoint markerPoint = marker.StartPoint.TranslateTo(snapshot, PointTrackingMode.Positive);
                        SearchRequest anchor = null;
                        IWpfTextViewLine markerLine = GetTextView().GetTextViewLineContainingBufferPosition(markerPoint);
                        if (markerLine.VisibilityState != VisibilityState.Unattached)
                        {
                            double x = markerLine.GetCharacterBounds(markerPoint).Left - 2;
                            double lineStartX = markerLine.GetCharacterBounds(TextViewHelpers.GetLineStartPoint(markerLine, snapshot)).Left - 2;
                            // The anchor takes whichever is further left, the marker or its line's
                            // start. Anchors at X 0 or less are dropped.
                            x = Math.Min(x, lineStartX);
                            if (x > 0d)
                            {
                                anchor = new SearchRequest(false, new Point(x, markerLine.Bottom - markerLine.TextHeight / 2), marker.GetSpan(), marker.GetEllipsis(), marker.GetSpanText());
                            }
                        }
                        else
                        {
                            // A marker off screen is pinned to the viewport top or bottom at X 0.
                            // One between the first and last visible lines keeps Y 0.
                            double y = 0d;
                            int markerLineNumber = snapshot.GetLineNumberFromPosition(markerPoint.Position);
                            if (markerLineNumber <= firstLine)
                            {
                                y = GetTextView().ViewportTop;
                            }
                            else if (markerLineNumber >= lastLine)
                            {
                                y = GetTextView().ViewportBottom;
                            }
                            anchor = new SearchRequest(true, new Point(0d, y), marker.GetSpan(), marker.GetEllipsis(), marker.GetSpanText());
                        }
                        if (anchor != null)
                        {
                            anchors.Add(anchor);
                        }
                    }
                }

                BranchKind kind;
                categoryKinds.TryGetValue(node.GetCategory(), out kind);
                // Blocks whose two ends share a Y, such as one-line blocks, get no CodeMapNode,
                // and their anchors are discarded.
                if (topY != bottomY)
                {
                    // Sorting puts the anchors in the order that the click and highlight loops
                    // walk them.
                    anchors.Sort(CompareAnchors);
                    nodes.Add(new CodeMapNode(labelX, topY, bottomY, anchors, kind, nodeSpan, node.Text, node));
                }
            }
            if (node.GetEntries().Count > 0)
            {
                CollectNodes(node, span, firstLine, lastLine, ref nodes);
            }
        }
    }

    //-----------------------------------------------------------------------//

    public double GetCachedScrollOffset()
    {
        // Holds -1 until a value is stored through SetCachedScrollOffset.
        return cachedScrollOffset;
    }

    //-----------------------------------------------------------------------//

    public void SetCachedScrollOffset(double offset)
    {
        cachedScrollOffset = offset;
    }

    //-----------------------------------------------------------------------//

    private void TryClearCanvases()
    {
        // Clearing errors are swallowed here, while ClearCanvasesLogged logs them.
        try
        {
            ownerCanvas.Children.Clear();
            viewportCanvas.Children.Clear();
        }
        catch
        {
            // ignored
        }
    }

    //-----------------------------------------------------------------------//

    private void ClearCanvasesLogged()
    {
        try
        {
            ClearCanvases();
        }
        catch (Exception e)
        {
            DebugLog.LogException(e);
        }
    }

    //-----------------------------------------------------------------------//

    private sealed partial class RenderState
    {
        /// <summary>
        /// Blocks overlapping the visible span, as returned by the tracker when the state was
        /// built.
        /// </summary>
        public List<CodeModelElement> Segments;
        public SnapshotSpan VisibleSpan;
        /// <summary>
        /// Buffer line numbers of the first and last visible lines when the state was built.
        /// </summary>
        public int FirstLine;
        public int LastLine;
        /// <summary>
        /// Hint text built in OnSpanChanged; it is empty when neither collapsing nor emphasis is
        /// enabled.
        /// </summary>
        public string LabelText;
        public Typeface BoldTypeface;
        public Typeface ItalicTypeface;
        public double LabelMaxWidth;
        /// <summary>
        /// As a nested class, RenderState can reach the layer's private members through this
        /// reference.
        /// </summary>
        public BranchLineLayer Owner;
    }

    //-----------------------------------------------------------------------//

    private sealed class LineStyle
    {
        public SolidColorBrush Brush;
        public DoubleCollection Dashes;
        public bool IsSelected;
        public List<CodeMapNode> Lines;
        public LabelInfo Label;
    }

    //-----------------------------------------------------------------------//

    private sealed partial class CollapseTarget
    {
        /// <summary>
        /// The entry under the pointer when a collapse click was made. Its span keys both the
        /// collapser data and the region lookup.
        /// </summary>
        public SearchRequest Anchor;
        public BranchLineLayer Owner;
    }

    //-----------------------------------------------------------------------//

    private sealed class LabelInfo
    {
        public CodeMapNode Line;
        public RenderState State;
    }
}
