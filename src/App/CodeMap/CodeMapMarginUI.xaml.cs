#pragma warning disable 1591

namespace App.CodeMap
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Microsoft.VisualStudio.Text.Editor;
    using SyvoRix.CodeSMART.Features.CodeMap;

    /// <summary>
    /// Interaction logic for CodeMapMarginUI.xaml
    /// </summary>
    internal sealed partial class CodeMapMargin : UserControl
    {
        #region Fields
        /// <summary>
        /// Side of the editor the margin docks on, taken from the settings in the constructor. The
        /// constructor uses it to choose which splitter and caption to show, and the splitter drag
        /// uses it to pick the reference element and the sign of the width change.
        /// </summary>
        private DockSide viewState;
        /// <summary>
        /// Host text view, assigned once in the constructor. It is the reference element for
        /// splitter drags when docked right, and it gets keyboard focus back after a handled click
        /// in the tree.
        /// </summary>
        private readonly IWpfTextView editorView;
        /// <summary>
        /// True in auto-hide mode, copied from the settings by ApplyOptions. Most expand, hide and
        /// hover handlers return at once unless it is set, and it also picks the width limits used
        /// by the splitter drag.
        /// </summary>
        private Boolean collapsedMode;
        /// <summary>
        /// Copied from the settings by ApplyOptions; combined with the tree's own flag to decide
        /// whether expand and collapse animations get nonzero durations.
        /// </summary>
        private Boolean useAnimations;
        /// <summary>
        /// Settings object passed in by the host; read for the docking side, auto-hide and
        /// animation options, breadcrumb highlighting, tooltips, sort order and which features are
        /// enabled.
        /// </summary>
        private readonly CodeMapSettings options;
        /// <summary>
        /// Backs IsFromMetadata; while it is true the context menu hides rename, cut, delete,
        /// labels, mini view and usage items.
        /// </summary>
        private Boolean metadataFlag;
        private Int64 stateTag;
        private String stateKey;
        /// <summary>
        /// While true, the context menu hides document-wide items such as sort, refresh, expand and
        /// collapse, usage and history actions. The constructor clears it before anything else
        /// runs.
        /// </summary>
        private Boolean searchActive;
        /// <summary>
        /// Background color used for the colorBackground resource and as the base shade for the
        /// derived splitter gray in UpdateSplitterGray, so it must be set before that method runs.
        /// </summary>
        private Color backgroundColor;
        /// <summary>
        /// Item under the pointer at the last mouse move over a tree item. A drag can start only
        /// while this is non-null and the left button is pressed.
        /// </summary>
        private CodeMapItem dragCandidate;
        /// <summary>
        /// Item whose container last reported a mouse move; drives the class, interface, region and
        /// bookmark hover highlighting. It can be null when the header under the pointer is not a
        /// code item.
        /// </summary>
        private CodeMapItem currentItem;
        /// <summary>
        /// Pointer position relative to this control, recorded on mouse down, on mouse up and on
        /// each move that reaches the update branch of the move handler.
        /// </summary>
        private Point dragStartPoint;
        /// <summary>
        /// Workbench container currently flagged as last hovered; kept so the flag can be cleared
        /// on it when another container is entered or when it is left.
        /// </summary>
        private CodeMapItem hoveredWorkbench;
        /// <summary>
        /// Class item currently flagged as last hovered, together with its class-typed ancestors;
        /// kept so exactly that chain can be cleared when the pointer moves elsewhere.
        /// </summary>
        private CodeMapItem hoveredClass;
        /// <summary>
        /// Holds whichever interface, region or named-bookmarks container is currently flagged as
        /// last hovered; the three kinds share this one field.
        /// </summary>
        private CodeMapItem hoveredRegion;
        /// <summary>
        /// Item whose breadcrumb chain currently shows the hover title highlight; the move handler
        /// replaces it and OnHighlightTimerTick clears it after the pointer leaves.
        /// </summary>
        private CodeMapItem highlightedItem;
        /// <summary>
        /// 250 ms idle-priority timer that removes the breadcrumb highlight after the pointer
        /// leaves the highlighted item; entering any item stops it so the highlight doesn't flicker
        /// between items.
        /// </summary>
        private DispatcherTimer hoverTimer;
        /// <summary>
        /// Set when Escape cancels a drag. While set, mouse moves with the left button still held
        /// start no new drag; OnDragMouseUp clears it when the left button is released.
        /// </summary>
        private Boolean dragCancelled;
        /// <summary>
        /// Last pointer position seen by the splitter move handler. It is static, so every margin
        /// instance shares it, and it stays null until the first move, which only records the
        /// point.
        /// </summary>
        private static Point? lastMousePoint;
        /// <summary>
        /// 250 ms idle-priority timer that expands the collapsed panel after a hover delay in
        /// auto-hide mode; created by ScheduleExpand on first use.
        /// </summary>
        private DispatcherTimer expandTimer;
        /// <summary>
        /// Pointer-over state of the collapsed panel in auto-hide mode; the expand timer's tick
        /// checks it before showing the content.
        /// </summary>
        private Boolean panelHovered;
        /// <summary>
        /// Pointer-over state of the docking caption in auto-hide mode; hovering it arms the expand
        /// delay on its own.
        /// </summary>
        private Boolean labelHovered;
        /// <summary>
        /// 250 ms idle-priority timer that hides the content after the pointer has left the margin
        /// in auto-hide mode.
        /// </summary>
        private DispatcherTimer mouseOverTimer;
        /// <summary>
        /// Whether the pointer is inside the margin, set by the enter and leave handlers; the hide
        /// timer checks it again when it fires.
        /// </summary>
        private Boolean pointerInside;
        /// <summary>
        /// One-shot flag: set just before the code itself rewrites the filter text, so the
        /// TextChanged that follows is swallowed and no FilterChanged is raised for prompt or
        /// prefix text.
        /// </summary>
        private Boolean suppressFilterEvent;
        /// <summary>
        /// 250 ms idle-priority timer that turns filtering on after the search icon has been
        /// hovered for the delay.
        /// </summary>
        private DispatcherTimer searchTimer;
        /// <summary>
        /// Whether the pointer is on the search icon; the search timer's tick starts filtering only
        /// if it is still true.
        /// </summary>
        private Boolean searchHovered;
        /// <summary>
        /// One second idle-priority timer that turns filtering off after the filter area stops
        /// being focused or hovered.
        /// </summary>
        private DispatcherTimer filterHideTimer;
        /// <summary>
        /// Treated as focus for the fade-out logic: set by keyboard focus and also by the pointer
        /// entering the filter area, cleared only when the box is empty and left.
        /// </summary>
        private Boolean filterFocused;
        /// <summary>
        /// 3.5 second timer that holds a status message at full opacity before the fade-out starts.
        /// </summary>
        private DispatcherTimer notificationTimer;
        /// <summary>
        /// When true, a selection change in the tree leaves the multi-selection in place; set from
        /// outside this control.
        /// </summary>
        public Boolean KeepSelection;
        /// <summary>
        /// Delays making a tree item tooltip visible; its Tag carries the tooltip to the tick
        /// handler. It is rebuilt whenever the configured delay changes.
        /// </summary>
        private DispatcherTimer tooltipTimer;
        /// <summary>
        /// Bottom-bar view button currently marked active; it defaults to the normal view button
        /// the first time a button is clicked.
        /// </summary>
        private FileTabButton activeSelector;
        /// <summary>
        /// Toggle state of the collapse-all button; it starts false, so the first click requests
        /// collapsing all regions.
        /// </summary>
        private Boolean regionsCollapsed;
        /// <summary>
        /// When true (the default until ApplyOptions reads the setting), leaving the margin with
        /// the pointer does not schedule the auto-hide while keyboard focus is inside it.
        /// </summary>
        private Boolean noAutohideOnFocus = true;
        /// <summary>
        /// Multi-selected items keyed by item Id. Values are compared by parent before a drag, a
        /// count above one switches the context menu to multi-select rules, and ToggleMultiSelect
        /// and ClearMultiSelection keep it in step with the item flags.
        /// </summary>
        public Dictionary<String, CodeMapItem> SelectedItems = new Dictionary<String, CodeMapItem>();
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the XAML parts, records the view and settings, and mirrors the layout for the
        /// docking side. Exceptions are logged and not rethrown, so a failure leaves a partly
        /// configured control instead of failing margin creation.
        /// </summary>
        public CodeMapMargin(IWpfTextView textView, CodeMapSettings settings)
        {
            this.InitializeComponent();
            this.SetSearchActive(false);
            try
            {
                this.editorView = textView;
                this.options = settings;
                this.SetViewState(this.options.side);
                if (this.ViewState() == DockSide.Left)
                {						// Dock on left
                    // Left dock keeps only the right splitter usable by zeroing the left one's
                    // width and shows the left caption.
                    this.LeftSplitter.Width = 0D;
                    this.LeftLabel.Visibility = Visibility.Visible;
                    this.RightLabel.Visibility = Visibility.Collapsed;
                }
                else
                {													// Dock on right
                    this.RightSplitter.Width = 0D;
                    // Right dock zeroes the right splitter, turns the arrow a quarter turn and
                    // shows the right caption instead.
                    this.ArrowRotation.Angle = 90D;
                    this.LeftLabel.Visibility = Visibility.Collapsed;
                    this.RightLabel.Visibility = Visibility.Visible;
                }
                // All four trees share the main tree's context menu, so OnPopupOpened finds the
                // showing tree through ActiveTree instead of relying on which tree raised the
                // event.
                this.MiniViewTree.ContextMenu = this.MainTree.ContextMenu;
                this.HistoryTree.ContextMenu = this.MainTree.ContextMenu;
                this.LabeledTree.ContextMenu = this.MainTree.ContextMenu;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Properties
        public DockSide ViewState()
        {
            return this.viewState;
        }

        public void SetViewState(DockSide side)
        {
            this.viewState = side;
        }

        /// <summary>
        /// Set by the host for the document being shown; when true, editing items such as rename,
        /// cut, delete and the label and mini view commands are hidden in the context menu.
        /// </summary>
        public Boolean IsFromMetadata
        {
            get
            {
                return this.metadataFlag;
            }
            set
            {
                this.metadataFlag = value;
            }
        }

        public Int64 StateTag()
        {
            return this.stateTag;
        }

        public void SetStateTag(Int64 tag)
        {
            this.stateTag = tag;
        }

        public String StateKey()
        {
            return this.stateKey;
        }

        public void SetStateKey(String key)
        {
            this.stateKey = key;
        }

        /// <summary>
        /// Read by OnPopupOpened to hide document-wide menu items while a search is running.
        /// </summary>
        public Boolean SearchActive()
        {
            return this.searchActive;
        }

        public void SetSearchActive(Boolean active)
        {
            this.searchActive = active;
        }
        #endregion

        #region Initialization Procedures
        /// <summary>
        /// Looks at the UI options and sets it all up appropriately.
        /// </summary>
        public void ApplyOptions()
        {
            // Both values are snapshots: later changes to the settings have no effect here until
            // ApplyOptions runs again.
            this.collapsedMode = this.options.AutoHideMode();
            this.useAnimations = this.options.useAnimations;

            // Setup the width splitter if the fly-in effect is turned on
            if (this.collapsedMode)
            {
                // Auto-hide mode starts collapsed: SetContentVisible(false) shows the thin
                // collapsed panel and hides both splitters until a hover or click expands it.
                this.SetContentVisible(false);
                // In auto-hide mode double-clicking the splitter does nothing
                // (OnSplitterDoubleClick returns early), so the tooltip only offers width
                // dragging, and the control's own tooltip is removed.
                this.RightSplitter.ToolTip = "Click and drag to adjust CodeMAP width";
                this.LeftSplitter.ToolTip = this.RightSplitter.ToolTip;
                this.ToolTip = null;
            }
            else
            {
                this.SetContentVisible(true);
                this.RightSplitter.ToolTip = "What you can do with this bar:\n- double-click it to toggle CodeMAP visibility\n- click and drag it to adjust CodeMAP width";
                this.LeftSplitter.ToolTip = this.RightSplitter.ToolTip;
                this.ToolTip = "Double-click right hand splitter\nto toggle CodeMAP visibility";
            }

            // Process filter permanent visibility setting
            if (Settings.Default.CM_FilterAlwaysVisible)
            {
                // This only turns filtering on; when the setting is off the current filtering
                // state is left as it was.
                this.SetFiltering(true);
            }

            // Setup colors
            var darkTheme = this.UseDarkTheme();
            // The suffix picks which of the paired _DK and _LT resources ApplyThemeResource copies
            // onto the base names further down; it stays empty only if neither branch runs.
            var schemeSuffix = string.Empty;
            if (darkTheme)
            {
                // Dark theme
                this.Resources["colorForeground"] = Color.FromRgb(224, 224, 224);
                this.Resources["colorForegroundForFilterBy"] = Color.FromRgb(224, 224, 224);
                this.Resources["colorForegroundForFilterByPrompt"] = Color.FromRgb(160, 160, 160);
                this.Resources["colorForegroundForHistoryLabels"] = Color.FromRgb(255, 255, 255);
                this.Resources["colorForegroundUrl"] = Color.FromRgb(12, 149, 213);
                this.Resources["colorBackgroundAllTimeMostUsed"] = Color.FromArgb(255, 0, 0, 0);
                this.Resources["colorRegions"] = Color.FromRgb(204, 204, 204);
                this.Resources["colorBorderInterfaces"] = Color.FromArgb(144, 188, 183, 154);
                this.Resources["colorThumbNormal"] = Color.FromRgb(108, 108, 108);
                this.Resources["colorThumbNormalBorder"] = Color.FromRgb(108, 108, 108);

                // Copies the prepared dark variants onto the generic keys the templates use, so
                // the *_Dark entries must already exist in the resource dictionary.
                this.Resources["colorGradientClassTitleBorder1"] = this.Resources["colorGradientClassTitleBorder1_Dark"];
                this.Resources["colorGradientClassTitleBorder2"] = this.Resources["colorGradientClassTitleBorder2_Dark"];
                this.Resources["withCursorItemTitleFGColor"] = this.Resources["withCursorItemTitleFGColor_Dark"];
                this.Resources["hoveredItemTitleBGColor"] = this.Resources["hoveredItemTitleBGColor_Dark"];
                this.Resources["hoveredItemTitleFGColor"] = this.Resources["hoveredItemTitleFGColor_Dark"];
                this.Resources["colorHoveredItem"] = this.Resources["colorHoveredItem_Dark"];

                schemeSuffix = "_DK";
            }
            else
            {
                // Light theme
                this.Resources["colorForeground"] = SystemColors.ControlTextBrush.Color;
                this.Resources["colorForegroundForFilterBy"] = SystemColors.ControlTextBrush.Color;
                this.Resources["colorForegroundForFilterByPrompt"] = Color.FromRgb(160, 160, 160);
                this.Resources["colorForegroundForHistoryLabels"] = Color.FromRgb(0, 0, 0);
                this.Resources["colorForegroundUrl"] = Color.FromRgb(0, 0, 255);
                this.Resources["colorBackgroundAllTimeMostUsed"] = Color.FromArgb(64, 80, 80, 80);
                this.Resources["colorRegions"] = Color.FromRgb(64, 64, 64);
                this.Resources["colorBorderInterfaces"] = Color.FromArgb(36, 0, 0, 0);
                this.Resources["colorThumbNormal"] = Color.FromRgb(224, 224, 224);
                this.Resources["colorThumbNormalBorder"] = Color.FromRgb(224, 224, 224);

                this.Resources["colorGradientClassTitleBorder1"] = this.Resources["colorGradientClassTitleBorder1_Light"];
                this.Resources["colorGradientClassTitleBorder2"] = this.Resources["colorGradientClassTitleBorder2_Light"];
                this.Resources["withCursorItemTitleFGColor"] = this.Resources["withCursorItemTitleFGColor_Light"];
                this.Resources["hoveredItemTitleBGColor"] = this.Resources["hoveredItemTitleBGColor_Light"];
                this.Resources["hoveredItemTitleFGColor"] = this.Resources["hoveredItemTitleFGColor_Light"];
                this.Resources["colorHoveredItem"] = this.Resources["colorHoveredItem_Light"];

                schemeSuffix = "_LT";
            }

            // Setup color flag brushes and color label colors
            this.ApplyThemeResource("brushRedFlag", schemeSuffix);
            this.ApplyThemeResource("brushGreenFlag", schemeSuffix);
            this.ApplyThemeResource("brushYellowFlag", schemeSuffix);
            this.ApplyThemeResource("brushBlueFlag", schemeSuffix);
            this.ApplyThemeResource("brushPurpleFlag", schemeSuffix);
            this.ApplyThemeResource("brushGrayFlag", schemeSuffix);

            // Setup color background
            this.backgroundColor = darkTheme ? Color.FromRgb(37, 37, 38) : SystemColors.WindowBrush.Color;
            // The fallback chosen just above is kept if the editor color lookup throws; when the
            // lookup succeeds its color, alpha included, replaces the fallback.
            try
            {
                var bgDrawingColor = System.Drawing.Color.Transparent;
                bgDrawingColor = ThemeHelper.GetEditorBackgroundColor();
                this.backgroundColor = Color.FromArgb(bgDrawingColor.A, bgDrawingColor.R, bgDrawingColor.G, bgDrawingColor.B);
            }
            catch
            {
                // Ignore errors
            }
            // Written after the try so colorBackground always gets either the editor color or the
            // theme fallback.
            this.Resources["colorBackground"] = this.backgroundColor;

            this.Resources["selectedBorderColor"] = Color.FromRgb(12, 149, 213);

            this.Resources["inEditorViewportBarColor"] = this.Resources["colorSplitterBlue"];

            // Setup splitter colors
            this.UpdateSplitterGray(false);

            // Setup the bottom bar
            this.PinSelector.IsDark = this.MailSelector.IsDark = this.NormalViewSelector.IsDark = this.MiniViewSelector.IsDark =
            this.RefreshSelector.IsDark = this.LabeledViewSelector.IsDark = this.HistoryViewSelector.IsDark = this.CollapseSelector.IsDark = darkTheme;

            // Setup the popup menu
            this.Resources["menuItemBackgroundColor"] = darkTheme ? Color.FromRgb(27, 27, 28) : Color.FromRgb(246, 246, 246);
            // Popup menu colors depend only on the dark flag, not on the editor background, so
            // they stay fixed even when the editor uses a custom color.
            this.Resources["menuItemForegroundColor"] = darkTheme ? Colors.LightGray : Colors.Black;
            this.Resources["menuItemSelectedBackgroundColor"] = darkTheme ? Color.FromRgb(51, 51, 52) : Color.FromRgb(201, 222, 245);
            this.Resources["menuBorderColor"] = darkTheme ? Color.FromRgb(56, 56, 56) : Color.FromRgb(224, 224, 224);
            // The captions get a new solid brush rather than a color resource, so they follow the
            // theme only when ApplyOptions runs.
            this.LeftLabel.Foreground = this.RightLabel.Foreground = new SolidColorBrush(darkTheme ? Colors.LightGray : Colors.Black);

            this.Resources["colorForegroundSelected"] = SystemColors.ControlTextBrush.Color;

            // Setup cursor indicator
            if (Settings.Default.CM_SingleClickNavigation)
            {
                // With single-click navigation the cursor resource is pointed at the hand cursor,
                // since a plain click then navigates (see OnTreeMouseUp); otherwise the resource
                // keeps its declared value.
                this.Resources["cursor"] = this.Resources["cursorHand"];
            }

            // 'Parameter only list', condensed
            if (Settings.Default.CM_UseCondensedParameterList)
            {
                // Horizontal scale for the condensed parameter list. The setting is a percent to
                // shrink by, so 25 gives 1 - 0.25 = 0.75; without the condensed option the
                // resource keeps its declared value.
                this.Resources["parameterListScaleX"] = 1 - (Convert.ToDouble(Settings.Default.CM_CondenseParameterListBy) / 100);
            }

            // No autohide on keyboard focus
            this.noAutohideOnFocus = Settings.Default.CM_NoAutohideOnKeyboardFocus;

            // Always visible filtering
            this.FilterAlwaysVisibleItem.IsChecked = Settings.Default.CM_FilterAlwaysVisible;

            // Colour labels' intensity, parameter list and region opacities
            this.ApplyColorIntensity(Settings.Default.CM_ColorIntensity);
            // Both opacity setters divide an integer percent by 100, so a setting of 60 stores
            // 0.6.
            this.SetParameterListOpacity(Settings.Default.CM_OpacityParameters);
            this.SetRegionsOpacity(Settings.Default.CM_OpacityRegions);
        }

        /// <summary>
        /// Determines whether dark theme should be used
        /// based on settings
        /// </summary>
        /// <returns></returns>
        private Boolean UseDarkTheme()
        {
            // When the theme is inherited, the editor decides; otherwise only theme value 6 counts
            // as dark and every other value gives the light theme.
            if (Settings.Default.CM_InheritThemeFromEditor)
            {
                return ThemeHelper.IsDarkTheme();
            }
            return Settings.Default.CM_Theme == 6;
        }

        /// <summary>
        /// Applies resources after names are adjusted to align
        /// with current color scheme
        /// </summary>
        /// <param name="resourceName">Base name</param>
        /// <param name="schemeSuffix">Color scheme suffix</param>
        private void ApplyThemeResource(String resourceName, String schemeSuffix)
        {
            // For example ("brushRedFlag", "_DK") reads brushRedFlag_DK and stores that value
            // under brushRedFlag, replacing the base entry.
            this.Resources[resourceName] = this.Resources[resourceName + schemeSuffix];
        }

        /// <summary>
        /// Sets the color intensity for bars and rulers.
        /// Values are clamped to the range 1 - 3.
        /// </summary>
        /// <param name="intensity">Intensity in range of 1 - 3</param>
        public void ApplyColorIntensity(Int32 intensity)
        {
            // Out-of-range values are clamped rather than rejected: 0 becomes 1 and 5 becomes 3,
            // so every formatted key ends in 1, 2 or 3.
            if (intensity < 1)
            {
                intensity = 1;
            }
            if (intensity > 3)
            {
                intensity = 3;
            }
            // Below 32 bits per pixel only the primary screen is checked, and each of the five
            // color families gets one flat color: both light stops and the dark stop take the dark
            // intensity resource, which avoids banded gradients.
            if (System.Windows.Forms.Screen.PrimaryScreen.BitsPerPixel < 32)
            {
                // Low color mode
                this.Resources["colorGradLight1_Red"] = this.Resources["colorGradLight2_Red"] = this.Resources["colorGradDark1_Red"] = this.Resources[String.Format("colorGradDark1_Red_intensity{0}", intensity)];
                this.Resources["colorRedBorder"] = this.Resources[String.Format("colorRedBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Green"] = this.Resources["colorGradLight2_Green"] = this.Resources["colorGradDark1_Green"] = this.Resources[String.Format("colorGradDark1_Green_intensity{0}", intensity)];
                this.Resources["colorGreenBorder"] = this.Resources[String.Format("colorGreenBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Blue"] = this.Resources["colorGradLight2_Blue"] = this.Resources["colorGradDark1_Blue"] = this.Resources[String.Format("colorGradDark1_Blue_intensity{0}", intensity)];
                this.Resources["colorBlueBorder"] = this.Resources[String.Format("colorBlueBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Gray"] = this.Resources["colorGradLight2_Gray"] = this.Resources["colorGradDark1_Gray"] = this.Resources[String.Format("colorGradDark1_Gray_intensity{0}", intensity)];
                this.Resources["colorGrayBorder"] = this.Resources[String.Format("colorGrayBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Dark"] = this.Resources["colorGradLight2_Dark"] = this.Resources["colorGradDark1_Dark"] = this.Resources[String.Format("colorGradDark1_Dark_intensity{0}", intensity)];
                this.Resources["colorDarkBorder"] = this.Resources[String.Format("colorDarkBorder_intensity{0}", intensity)];
            }
            else
            {
                // Full color: each stop gets its own variant, for example intensity 2 reads
                // colorGradLight1_Red_intensity2 for the first light red stop.
                this.Resources["colorGradLight1_Red"] = this.Resources[String.Format("colorGradLight1_Red_intensity{0}", intensity)];
                this.Resources["colorGradLight2_Red"] = this.Resources[String.Format("colorGradLight2_Red_intensity{0}", intensity)];
                this.Resources["colorGradDark1_Red"] = this.Resources[String.Format("colorGradDark1_Red_intensity{0}", intensity)];
                this.Resources["colorRedBorder"] = this.Resources[String.Format("colorRedBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Green"] = this.Resources[String.Format("colorGradLight1_Green_intensity{0}", intensity)];
                this.Resources["colorGradLight2_Green"] = this.Resources[String.Format("colorGradLight2_Green_intensity{0}", intensity)];
                this.Resources["colorGradDark1_Green"] = this.Resources[String.Format("colorGradDark1_Green_intensity{0}", intensity)];
                this.Resources["colorGreenBorder"] = this.Resources[String.Format("colorGreenBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Blue"] = this.Resources[String.Format("colorGradLight1_Blue_intensity{0}", intensity)];
                this.Resources["colorGradLight2_Blue"] = this.Resources[String.Format("colorGradLight2_Blue_intensity{0}", intensity)];
                this.Resources["colorGradDark1_Blue"] = this.Resources[String.Format("colorGradDark1_Blue_intensity{0}", intensity)];
                this.Resources["colorBlueBorder"] = this.Resources[String.Format("colorBlueBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Gray"] = this.Resources[String.Format("colorGradLight1_Gray_intensity{0}", intensity)];
                this.Resources["colorGradLight2_Gray"] = this.Resources[String.Format("colorGradLight2_Gray_intensity{0}", intensity)];
                this.Resources["colorGradDark1_Gray"] = this.Resources[String.Format("colorGradDark1_Gray_intensity{0}", intensity)];
                this.Resources["colorGrayBorder"] = this.Resources[String.Format("colorGrayBorder_intensity{0}", intensity)];

                this.Resources["colorGradLight1_Dark"] = this.Resources[String.Format("colorGradLight1_Dark_intensity{0}", intensity)];
                this.Resources["colorGradLight2_Dark"] = this.Resources[String.Format("colorGradLight2_Dark_intensity{0}", intensity)];
                this.Resources["colorGradDark1_Dark"] = this.Resources[String.Format("colorGradDark1_Dark_intensity{0}", intensity)];
                this.Resources["colorDarkBorder"] = this.Resources[String.Format("colorDarkBorder_intensity{0}", intensity)];
            }
        }

        /// <summary>
        /// Sets the parameter list item border opacity
        /// </summary>
        /// <param name="intensity">
        /// Opacity percent between 0-100
        /// </param>
        public void SetParameterListOpacity(Int32 intensity)
        {
            // Integer percent to opacity by floating division, so 45 gives 0.45. Nothing clamps
            // the value, so 150 would store 1.5.
            Double opacity = ((Double)intensity) / 100;
            this.Resources["opacityParameterList"] = opacity;
        }

        /// <summary>
        /// Queues an update at render priority on the dispatcher
        /// </summary>
        public void QueueRender(Int32 value, CodeContextKind kind)
        {
            // The closure captures owner, kind and width now; BeginInvoke returns at once and the
            // dispatcher runs RenderClosure.Render later at Render priority with those captured
            // values.
            var closure = new RenderClosure();
            closure.Owner = this;
            closure.Snapshot = kind;
            closure.Width = value;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(closure.Render));
        }

        /// <summary>
        /// Sets the region items opacity
        /// </summary>
        /// <param name="intensity">
        /// Opacity percent between 0-100
        /// </param>
        public void SetRegionsOpacity(Int32 intensity)
        {
            // Same percent conversion as the parameter list opacity: 80 gives 0.8.
            Double opacity = ((Double)intensity) / 100;
            this.Resources["opacityRegions"] = opacity;
        } 
        #endregion

        #region Item selected event
        /// <summary>
        /// Raised from OnTreeItemMouseMove for the item under the pointer while it moves over tree
        /// items, not from clicks.
        /// </summary>
        internal event EventHandler<ItemSelectedEventArgs> ItemSelected;

        protected void OnItemSelected(CodeMapItem item)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation; the other raise methods here
            // follow the same pattern.
            var handler = this.ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemSelectedEventArgs(item));
            }
        }
        #endregion

        #region PreviewMouseMove
        /// <summary>
        /// Handles mouse-move for code mini view enriched treeview items.
        /// </summary>
        private void OnTreeItemMouseMove(Object sender, MouseEventArgs e)
        {
            try
            {
                // Runs for each tree item container under the pointer; senders that are not tree
                // items are ignored.
                var tvItem = sender as TreeViewItem;
                if (tvItem == null)
                {
                    return;
                }

                var item = tvItem.Header as CodeMapItem;
                // currentItem is updated even when the header is not a code item; in that case it
                // becomes null and the highlight pass at the end is skipped.
                this.currentItem = item;

                // Check if mouse is still moving over same line
                var isOverSameLine = false;
                if (item != null)
                {
                    // Position is taken relative to the whole control so it can be compared with
                    // dragStartPoint, which the mouse down and up handlers record the same way.
                    var startPt = e.GetPosition(this);
                    if (Math.Abs(startPt.Y - this.dragStartPoint.Y) < 0D)
                    {
                        isOverSameLine = true;
                    }
                    else
                    {
                        // Records the new position and, when the pointer is over an item other
                        // than the highlighted one, moves the breadcrumb highlight before
                        // reporting the item.
                        this.dragStartPoint = startPt;
                        if (this.highlightedItem != item)
                        {
                            // This queue expects to be populated in descending
                            // order starting from the desired most ancestor item
                            if (this.options.BreadcrumbsHoverHighlighting())
                            {
                                // Breadcrumb highlight: the chain from the old highlighted item up
                                // to its top ancestor is built, then the same for the new item.
                                // Both chains end in their shared ancestors, so the common tail is
                                // removed pairwise; only the differing lower parts change, and
                                // shared ancestors keep their highlight untouched.
                                var workingItemHierarchy = new List<CodeMapItem>();
                                var newItemHierarchy = new List<CodeMapItem>();

                                if (this.highlightedItem != null)
                                {
                                    workingItemHierarchy.Add(this.highlightedItem);

                                    var ancestorItem = this.highlightedItem;
                                    while (ancestorItem.ParentItem != null ||
                                        ancestorItem.RegionItem != null)
                                    {
                                        // A region outranks the parent, so a member inside a
                                        // region climbs member, region, class rather than going
                                        // straight to its class.
                                        ancestorItem = ancestorItem.RegionItem ?? ancestorItem.ParentItem;

                                        workingItemHierarchy.Add(ancestorItem);
                                    }
                                }

                                newItemHierarchy.Add(item);

                                var ancestorWorkingItem = item;
                                while (ancestorWorkingItem.ParentItem != null ||
                                    ancestorWorkingItem.RegionItem != null)
                                {
                                    ancestorWorkingItem = ancestorWorkingItem.RegionItem ?? ancestorWorkingItem.ParentItem;

                                    newItemHierarchy.Add(ancestorWorkingItem);
                                }

                                // Remove common items
                                if (workingItemHierarchy.Count > 0)
                                {
                                    // Example: old chain [A, R, C] and new chain [B, R, C]
                                    // (member, region, class). The tails match twice, leaving [A]
                                    // and [B], so A loses its highlight and B gains it while R and
                                    // C keep theirs. The loop stops when either list empties,
                                    // since the next comparison would index position -1.
                                    while (workingItemHierarchy[workingItemHierarchy.Count - 1] ==
                                        newItemHierarchy[newItemHierarchy.Count - 1])
                                    {
                                        workingItemHierarchy.RemoveAt(workingItemHierarchy.Count - 1);
                                        newItemHierarchy.RemoveAt(newItemHierarchy.Count - 1);
                                        if (workingItemHierarchy.Count == 0 ||
                                            newItemHierarchy.Count == 0)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Processing lists in this order will give a
                                // LIFO effect in updating the title colors
                                foreach (CodeMapItem workingItem in workingItemHierarchy)
                                {
                                    workingItem.ShouldDisplayHoverTitleHighlight = false;
                                }
                                workingItemHierarchy.Clear();

                                foreach (CodeMapItem newItem in newItemHierarchy)
                                {
                                    newItem.ShouldDisplayHoverTitleHighlight = true;
                                }
                                newItemHierarchy.Clear();
                            }

                            // Remembered so OnTreeItemMouseLeave can arm the delayed removal and
                            // OnHighlightTimerTick knows which chain to clear.
                            this.highlightedItem = item;
                        }

                        // The item becomes the drag candidate and is reported through ItemSelected
                        // on every move that reaches this branch.
                        this.dragCandidate = item;
                        this.OnItemSelected(item);
                    }
                }
                else
                {
                    // Moving over something that is not a code item drops the drag candidate, so
                    // no drag can start from there.
                    this.dragCandidate = null;
                }

                // Drag reordering is only offered in the main tree; the mini view, history and
                // labeled trees never start a drag here.
                if (this.MainTree.Visibility == Visibility.Visible &&
                    !isOverSameLine)
                {
                    // Workbench entries, implemented interfaces and named bookmarks cannot be
                    // dragged, and a drag needs the left button held during the move.
                    if (this.dragCandidate != null &&
                        item != null &&
                        !item.IsImplementedInterface &&
                        !item.IsWorkbenchItem &&
                        !item.IsWorkbenchContainer &&
                        !item.IsNamedBookmark &&
                        !item.IsNamedBookmarksContainer &&
                        e.LeftButton == MouseButtonState.Pressed)
                    {
                        // A drag cancelled with Escape stays blocked until OnDragMouseUp sees the
                        // left button go up, so further moves with the button still held do not
                        // restart it.
                        var performDragAndDrop = !this.dragCancelled;

                        // Ensure that the items we are moving all
                        // belong to the same parent item
                        if (this.SelectedItems.Count == 0)
                        {
                            // With no multi-selection, the hovered item is selected so the drag
                            // visibly acts on it.
                            item.IsSelected = true;
                        }
                        else
                        {
                            // With a multi-selection, every selected item must share the first
                            // one's parent. For items A and B under class X and C under class Y,
                            // the check fails when it reaches the item whose parent differs, the
                            // drag is cancelled and the user is told once before the loop stops.
                            CodeMapItem firstItem = null;
                            foreach (var multiSelectedItem in this.SelectedItems.Values)
                            {
                                if (firstItem == null)
                                {
                                    firstItem = multiSelectedItem.ParentItem;
                                }
                                else if (firstItem != multiSelectedItem.ParentItem)
                                {
                                    performDragAndDrop = false;

                                    MessageBox.Show("Multiselection drag and drop reordering can only be used when all the moved items belong to the same parent.",
                                        "CodeMAP", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                    this.ShowMessage("No item was moved", MessageKind.Info);
                                    break;
                                }
                            }
                        }

                        if (performDragAndDrop)
                        {
                            // Register with event to ensure that escape keypress will
                            // be caught and considered.
                            DragDrop.AddQueryContinueDragHandler(this, this.OnQueryContinueDrag);

                            // The payload carries the source container, and drop targets read its
                            // Header to find the moved item. DoDragDrop blocks until the drop or
                            // cancel has completed.
                            DataObject dragData = new DataObject(new DragPayload(tvItem));
                            DragDrop.DoDragDrop(this.MainTree, dragData, DragDropEffects.Move);
                        }
                    }
                }

                // Add functionality to properly undo highlighted region title bars
                if (this.currentItem != null)
                {
                    // Apply highlighting for the class item
                    var classItem = this.currentItem.IsClassType ? this.currentItem : this.currentItem.ParentItem;
                    // Class highlighting covers the hovered class (or a member's parent class)
                    // plus every class-typed ancestor, so nested types also mark their outer
                    // classes; the previous class chain is cleared first when the class changes.
                    if (classItem != null)
                    {
                        // Determine if previous item needs to have highlighting removed
                        if (this.hoveredClass != classItem && this.hoveredClass != null)
                        {
                            // Remove highlighting on old class regions
                            var itm = this.hoveredClass.ParentItem;
                            while (itm != null)
                            {
                                if (itm.IsClassType)
                                {
                                    itm.IsLastHoveredClassItem = false;
                                }
                                itm = itm.ParentItem;
                            }
                            this.hoveredClass.IsLastHoveredClassItem = false;
                        }

                        // Now set region item to current
                        this.hoveredClass = classItem;
                        this.hoveredClass.IsLastHoveredClassItem = true;

                        // Add highlighting on new class regions
                        var anc = this.hoveredClass.ParentItem;
                        while (anc != null)
                        {
                            if (anc.IsClassType)
                            {
                                anc.IsLastHoveredClassItem = true;
                            }
                            anc = anc.ParentItem;
                        }
                    }

                    // Apply highlighting for interface item, if any
                    var interfaceItem = this.currentItem.IsImplementedInterface ? this.currentItem : this.currentItem.InterfaceItem;
                    // Interface, region and named-bookmark highlights share hoveredRegion, so at
                    // most one is marked at a time. For a member that has both an interface and a
                    // region, the region step runs later and wins; a bookmark step after it would
                    // win over both.
                    if (interfaceItem != null)
                    {
                        if (this.hoveredRegion != interfaceItem &&
                            this.hoveredRegion != null)
                        {
                            this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = false;
                        }

                        this.hoveredRegion = interfaceItem;
                        this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = true;
                    }

                    // Apply highlighting for region item, if any
                    var regionItem = this.currentItem.IsRegion ? this.currentItem : this.currentItem.RegionItem;
                    if (regionItem != null)
                    {
                        if (this.hoveredRegion != regionItem &&
                            this.hoveredRegion != null)
                        {
                            this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = false;
                        }

                        this.hoveredRegion = regionItem;
                        this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = true;
                    }

                    // Apply highlighting for named bookmarks
                    var namedBookmarkItem = this.currentItem.IsNamedBookmark ? this.currentItem.ParentItem.NamedBookmarksContainer :
                        this.currentItem.IsNamedBookmarksContainer ? this.currentItem : null;
                    // A named bookmark resolves to its parent's bookmarks container, so hovering
                    // any bookmark marks that container rather than the bookmark itself.
                    if (namedBookmarkItem != null)
                    {
                        if (this.hoveredRegion != namedBookmarkItem &&
                            this.hoveredRegion != null)
                        {
                            this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = false;
                        }

                        this.hoveredRegion = namedBookmarkItem;
                        this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = true;
                    }
                }                

                // Marks the event handled so other tree item handlers along the route skip it.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region MouseEnter
        /// <summary>
        /// Shows a dimmed favorite tool tip
        /// </summary>
        private void OnTreeItemMouseEnter(Object sender, MouseEventArgs e)
        {
            try
            {
                // Hide mini view item title hover highlight
                if (this.hoverTimer != null &&
                    this.hoverTimer.IsEnabled)
                {
                    // Entering any item cancels a pending breadcrumb removal, so moving quickly
                    // between items keeps the highlight without flicker.
                    this.hoverTimer.Stop();
                }

                var tvItem = sender as TreeViewItem;
                if (tvItem == null)
                {
                    return;
                }

                var item = tvItem.Header as CodeMapItem;
                if (item != null)
                {
                    CodeMapItem favoriteCandidateItem = null;
                    // A workbench container is highlighted itself, while workbench items and their
                    // indicators highlight their parent container; the previously hovered
                    // container loses its flag first.
                    if (item.IsWorkbenchContainer)
                    {
                        favoriteCandidateItem = item;
                    }
                    else if (item.IsWorkbenchItem ||
                        item.IsWorkbenchItemIndicator)
                    {
                        favoriteCandidateItem = item.ParentItem;
                    }

                    // Update to properly display mouse-over
                    // container item
                    if (favoriteCandidateItem != null)
                    {
                        if (this.hoveredWorkbench != favoriteCandidateItem &&
                            this.hoveredWorkbench != null)
                        {
                            this.hoveredWorkbench.IsLastHoveredWorkbenchContainer = false;
                        }

                        this.hoveredWorkbench = favoriteCandidateItem;
                        this.hoveredWorkbench.IsLastHoveredWorkbenchContainer = true;
                    }

                    // Only plain members show the dimmed favorite star on hover; items already
                    // marked favorite and structural items (classes, interfaces, bookmarks and
                    // their container, regions) are left as they are.
                    if (!item.IsFavorite &&
                        !item.IsClassType &&
                        !item.IsImplementedInterface &&
                        !item.IsNamedBookmark &&
                        !item.IsNamedBookmarksContainer &&
                        !item.IsRegion)
                    {
                        item.ImageFavoriteVisible = true;
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region MouseLeave
        /// <summary>
        /// Hides the dimmed favorite tool tip
        /// </summary>
        private void OnTreeItemMouseLeave(Object sender, MouseEventArgs e)
        {
            try
            {
                var tvItem = sender as TreeViewItem;
                if (tvItem == null)
                {
                    return;
                }

                var item = tvItem.Header as CodeMapItem;
                if (item != null)
                {
                    // Update to properly remove mouse hovering
                    // over container item
                    if (this.hoveredWorkbench == item)
                    {
                        // Leaving clears only highlights that belong to this exact item; leaving a
                        // member inside a highlighted class does not clear the class or its
                        // workbench container.
                        this.hoveredWorkbench.IsLastHoveredWorkbenchContainer = false;
                        this.hoveredWorkbench = null;
                    }

                    // Removed highlighting for class hierarchy items
                    if (this.hoveredClass == item)
                    {
                        // Walks the parent chain clearing every class-typed ancestor, undoing what
                        // the move handler set for this class.
                        var itm = this.hoveredClass.ParentItem;
                        while (itm != null)
                        {
                            if (itm.IsClassType)
                            {
                                itm.IsLastHoveredClassItem = false;
                            }
                            itm = itm.ParentItem;
                        }
                        this.hoveredClass.IsLastHoveredClassItem = false;
                        this.hoveredClass = null;
                    }

                    // Remove highlighting for interface item
                    if (this.hoveredRegion == item)
                    {
                        this.hoveredRegion.IsLastHoveredRegionOrInterfaceItem = false;
                        this.hoveredRegion = null;
                    }

                    // Remove highlighting for mini view item
                    if (this.highlightedItem == item &&
                        this.options.BreadcrumbsHoverHighlighting())
                    {
                        // Breadcrumb removal is delayed 250 ms at idle priority. The timer is
                        // created on first use and restarted on each leave, and entering another
                        // item stops it, so the chain is only cleared when the pointer really
                        // moves off.
                        if (this.hoverTimer == null)
                        {
                            this.hoverTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 250), DispatcherPriority.ApplicationIdle,
                                this.OnHighlightTimerTick, Dispatcher.CurrentDispatcher);
                        }
                        TextHelpers.RestartTimer(this.hoverTimer);
                    }

                    // Hides the dimmed star under the same conditions OnTreeItemMouseEnter used to
                    // show it.
                    if (!item.IsFavorite &&
                        !item.IsClassType &&
                        !item.IsImplementedInterface &&
                        !item.IsNamedBookmark &&
                        !item.IsNamedBookmarksContainer &&
                        !item.IsRegion)
                    {
                        item.ImageFavoriteVisible = false;
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Removes the mini view item title hover highlight
        /// once the delay elapses.
        /// </summary>
        private void OnHighlightTimerTick(Object sender, EventArgs e)
        {
            try
            {
                // Hide mini view item title hover highlight
                if (this.hoverTimer != null &&
                    this.hoverTimer.IsEnabled)
                {
                    // Stopped on the first tick so the timer works as a one-shot delay for each
                    // restart.
                    this.hoverTimer.Stop();
                }

                if (this.highlightedItem != null)
                {
                    // Remove highlighting
                    this.highlightedItem.ShouldDisplayHoverTitleHighlight = false;
                    // Climbs the same region-first chain the move handler highlighted, so every
                    // item it marked is cleared, down to the top ancestor.
                    var anc = this.highlightedItem.RegionItem ?? this.highlightedItem.ParentItem;
                    while (anc != null)
                    {
                        anc.ShouldDisplayHoverTitleHighlight = false;
                        anc = anc.RegionItem == null ? anc.ParentItem : anc.RegionItem;
                    }
                    // With highlightedItem cleared, the next move over any item, even the same
                    // one, rebuilds the chain from scratch.
                    this.highlightedItem = null;
                }
            }
            catch
            {                
            }
        } 
        #endregion

        #region Drag and Drop Items Between Regions
        /// <summary>
        /// Updates the drop indicators while dragging enriched TreeView items for reordering.
        /// </summary>
        private void OnTreeItemDragOver(Object sender, DragEventArgs e)
        {
            try
            {
                // Drop indicators are only managed while the main tree is showing; the other trees
                // never take part in reordering.
                if (this.MainTree.Visibility != Visibility.Visible)
                {
                    return;
                }

                var tvItem = sender as TreeViewItem;
                if (tvItem != null)
                {
                    var item = tvItem.Header as CodeMapItem;                    

                    // Find the container for TreeViewItem
                    TreeViewItem reTreeViewItem = null;
                    // Walks up the visual tree to the first enclosing TreeViewItem, the parent
                    // container whose generator gives sibling indexes. The exact type is compared,
                    // so a subclass of TreeViewItem would be skipped over.
                    DependencyObject doobj = tvItem;
                    while (reTreeViewItem == null &&
                        doobj != null)
                    {
                        doobj = VisualTreeHelper.GetParent(doobj);
                        if (doobj != null &&
                            doobj.GetType() == typeof(TreeViewItem))
                        {
                            reTreeViewItem = doobj as TreeViewItem;
                        }
                    }

                    if (item != null &&
                        e.Data.GetDataPresent(typeof(DragPayload)))
                    {
                        var reData = e.Data.GetData(typeof(DragPayload)) as DragPayload;
                        if (reData != null)
                        {
                            var sourceTreeViewItem = reData.TreeItem;
                            var framework = sender as FrameworkElement;

                            // The target row is split at half its height, truncated to an integer:
                            // a 21-pixel row gives mid 10. The pointer at or above mid means
                            // insert before the target, below it means insert after.
                            var mid = (int)(framework.ActualHeight / 2D);
                            var startPt = e.GetPosition(framework);

                            // Do not allow reordering on interface's items
                            // Do not allow reordering of items in different parents
                            var sourceItem = sourceTreeViewItem.Header as CodeMapItem;
                            // A move needs a different item with the same parent and is never
                            // allowed onto interface entries or named bookmarks.
                            if (sourceItem != null &&
                                sourceItem != item &&
                                sourceItem.ParentItem == item.ParentItem &&
                                !item.IsImplementedInterface &&
                                !item.IsNamedBookmark &&
                                !item.IsNamedBookmarksContainer)
                            {
                                // The source and target must also sit under the same interface
                                // item (both null counts as equal), so members don't move between
                                // an interface group and the loose members.
                                if (sourceItem.InterfaceItem == item.InterfaceItem)
                                {
                                    // Do not allow indicator next to neighbor items
                                    if (reTreeViewItem != null)
                                    {
                                        // Move is assumed first and then vetoed below for
                                        // positions that would not change the order.
                                        e.Effects = DragDropEffects.Move;

                                        var reIndex = reTreeViewItem.ItemContainerGenerator.IndexFromContainer(tvItem);
                                        var sourceIndex = reTreeViewItem.ItemContainerGenerator.IndexFromContainer(sourceTreeViewItem);

                                        // An index of -1 means that container is not a direct
                                        // child of this parent container, in which case the
                                        // neighbour check is skipped and the move stays allowed.
                                        if (reIndex != -1 &&
                                            sourceIndex != -1)
                                        {
                                            // Dropping onto the upper half of the next sibling or
                                            // the lower half of the previous one would leave the
                                            // order unchanged, so no indicator appears. With the
                                            // source at index 3, the upper half of index 4 and the
                                            // lower half of index 2 are refused.
                                            if ((reIndex == sourceIndex + 1 &&
                                                startPt.Y <= mid))
                                            {
                                                e.Effects = DragDropEffects.None;
                                            }
                                            if ((reIndex == sourceIndex - 1 &&
                                                startPt.Y > mid))
                                            {
                                                e.Effects = DragDropEffects.None;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    e.Effects = DragDropEffects.None;
                                }
                            }
                            else
                            {
                                e.Effects = DragDropEffects.None;
                            }

                            // Decide where indicators should appear
                            if (e.Effects == DragDropEffects.Move)
                            {
                                // Only one indicator shows at a time, and each flag is written
                                // only when its value changes, which avoids needless change
                                // notifications on every drag event.
                                if (startPt.Y <= mid)
                                {
                                    if (item.IsDragIndicatorDn)
                                    {
                                        item.IsDragIndicatorDn = false;
                                    }
                                    if (!item.IsDragIndicatorUp)
                                    {
                                        item.IsDragIndicatorUp = true;
                                    }
                                }
                                else
                                {
                                    if (item.IsDragIndicatorUp)
                                    {
                                        item.IsDragIndicatorUp = false;
                                    }
                                    if (!item.IsDragIndicatorDn)
                                    {
                                        item.IsDragIndicatorDn = true;
                                    }
                                }
                            }
                            else
                            {
                                // A refused position clears both indicators so an arrow from an
                                // earlier allowed position does not linger.
                                item.IsDragIndicatorUp = false;
                                item.IsDragIndicatorDn = false;
                            }
                        }

                        // Handled so the event does not reach enclosing items, whose handlers
                        // would otherwise overwrite the effect set here.
                        e.Handled = true;
                    }
                    else
                    {
                        // Non-code targets or data from another source refuse the drop.
                        e.Effects = DragDropEffects.None;
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Enters drag and drop mode for reordering enriched TreeView items.
        /// </summary>
        private void OnTreeItemDragEnter(Object sender, DragEventArgs e)
        {
            try
            {
                if (this.MainTree.Visibility != Visibility.Visible)
                {
                    return;
                }

                var tvItem = sender as TreeViewItem;
                if (tvItem != null)
                {
                    var targetItem = tvItem.Header as CodeMapItem;
                    if (targetItem != null)
                    {
                        // Workbench and named-bookmark targets return without handling the event,
                        // leaving it to route on unchanged.
                        if (targetItem.IsWorkbenchItem ||
                            targetItem.IsWorkbenchContainer ||
                            targetItem.IsNamedBookmark ||
                            targetItem.IsNamedBookmarksContainer)
                        {
                            return;
                        }

                        // Only this control's own payload type is claimed; drags from other
                        // sources keep routing.
                        if (e.Data.GetDataPresent(typeof(DragPayload)))
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Left drag an drop mode for reordering enriched TreeView items.
        /// </summary>
        private void OnTreeItemDragLeave(Object sender, DragEventArgs e)
        {
            try
            {
                if (this.MainTree.Visibility != Visibility.Visible)
                {
                    return;
                }

                var tvItem = sender as TreeViewItem;
                if (tvItem != null)
                {
                    var item = tvItem.Header as CodeMapItem;
                    if (item != null &&
                        e.Data.GetDataPresent(typeof(DragPayload)))
                    {
                        // Clears whichever indicator DragOver left on the item so no arrow stays
                        // on an item the pointer has left.
                        if (item.IsDragIndicatorDn)
                        {
                            item.IsDragIndicatorDn = false;
                        }
                        if (item.IsDragIndicatorUp)
                        {
                            item.IsDragIndicatorUp = false;
                        }
                        e.Handled = true;
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Drag and Drop Fixes
        /// <summary>
        /// Fix for escape key cancel auto-invoked drag and drop mode for
        /// reordering enriched TreeView items.
        /// </summary>
        private void OnQueryContinueDrag(Object sender, QueryContinueDragEventArgs e)
        {
            try
            {
                // Escape cancels the drag, records dragCancelled for the move handler, and
                // unregisters this handler; OnTreeItemDrop also removes it, balancing the add made
                // when the drag started. Removal failures are ignored.
                if (e.EscapePressed)
                {
                    e.Action = DragAction.Cancel;
                    this.dragCancelled = true;
                    try
                    {
                        DragDrop.RemoveQueryContinueDragHandler(this, this.OnQueryContinueDrag);
                    }
                    catch
                    {
                        // Ignore failure
                    }
                }
                else if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) == DragDropKeyStates.LeftMouseButton)
                {
                    // While the left or the right button is held the drag continues; releasing
                    // both buttons drops at the current position.
                    e.Action = DragAction.Continue;
                }
                else if ((e.KeyStates & DragDropKeyStates.RightMouseButton) == DragDropKeyStates.RightMouseButton)
                {
                    e.Action = DragAction.Continue;
                }
                else
                {
                    e.Action = DragAction.Drop;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Resets allow drag and drop fix
        /// </summary>
        private void OnDragMouseUp(Object sender, MouseButtonEventArgs e)
        {
            // Preview Mouse Up event
            if (e.ChangedButton == MouseButton.Left)
            {
                // Releasing the left button allows new drags again after an Escape cancel.
                this.dragCancelled = false;
            }
        }
        #endregion

        #region Drag and Drop Auto-Scroll
        /// <summary>
        /// Perform auto-scroll for drag and drop
        /// </summary>
        private void AutoScrollOnDrag(Object sender, DragEventArgs e)
        {
            // Finds the scroll viewer by the name it has in the main tree's template; if the
            // template has none, the scroll is skipped and a warning logged.
            ScrollViewer scrollViewer = this.MainTree.Template.FindName("_tv_scrollviewer_", this.MainTree) as ScrollViewer;
            if (scrollViewer == null)
            {
                DebugLog.LogMessageAt(global::LogLevel.Warning, "PreviewDragOver: Could not get scrollviewer");
                return;
            }

            // Edge zones measured from the top or bottom of the main tree: within 40 pixels the
            // view scrolls 5 per event, within 20 it scrolls 20. With a 300-pixel tree, a pointer
            // at 285 is 15 from the bottom and scrolls down 20; at 270 (30 away) it scrolls 5; at
            // 250 nothing happens.
            double minSpace = 40;
            double initialSeperationSpace = 20;
            double mouseDownY = e.GetPosition(this.MainTree).Y;
            double minScroll = 5;
            double maxScroll = 20;
            if (mouseDownY < minSpace)
            {
                var scrollStep = mouseDownY < initialSeperationSpace ? maxScroll : minScroll;
                // Scrolls one step for each drag event handled here, so speed follows how often
                // drag events arrive while the pointer stays in the zone.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollStep);
            }
            else if (mouseDownY > this.MainTree.ActualHeight - minSpace)
            {
                var scrollStep = mouseDownY > this.MainTree.ActualHeight - initialSeperationSpace ? maxScroll : minScroll;
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + scrollStep);
            }
        }
        #endregion

        #region Class items reordering
        /// <summary>
        /// Raised on a drop with the source item, the target item and which side of the target was
        /// chosen; this control only reports the move.
        /// </summary>
        internal event EventHandler<ItemMovedEventArgs> ItemMoved;

        /// <summary>
        /// Invokes event to reorder class members
        /// </summary>
        public void RaiseItemMoved(CodeMapItem fromItem, CodeMapItem toItem, Boolean insertBefore)
        {
            var handler = this.ItemMoved;
            if (handler != null)
            {
                handler(this, new ItemMovedEventArgs(fromItem, toItem, insertBefore));
            }
        }

        /// <summary>
        /// Handles drop for enriched TreeView items for reordering
        /// </summary>
        private void OnTreeItemDrop(Object sender, DragEventArgs e)
        {
            try
            {
                if (this.MainTree.Visibility != Visibility.Visible)
                {
                    return;
                }

                // Ensure that re-registering with event to
                // catch escape keypress is removed.
                try
                {
                    // Unregisters the Escape hook added when the drag started; any failure from
                    // the removal is ignored.
                    DragDrop.RemoveQueryContinueDragHandler(this, this.OnQueryContinueDrag);
                }
                catch
                {
                    // Ignore failure
                }

                var tvItem = sender as TreeViewItem;
                if (tvItem != null)
                {
                    var item = tvItem.Header as CodeMapItem;
                    if (item != null &&
                        e.Data.GetDataPresent(typeof(DragPayload)))
                    {
                        var data = e.Data.GetData(typeof(DragPayload)) as DragPayload;
                        if (data != null)
                        {
                            var sourceItem = data.TreeItem.Header as CodeMapItem;
                            // Dropping an item on itself raises nothing, though the event is still
                            // marked handled.
                            if (sourceItem != item)
                            {
                                var framework = sender as FrameworkElement;
                                var mid = (int)(framework.ActualHeight / 2D);
                                // Same half-height rule as DragOver: the upper half inserts before
                                // the target (true), the lower half after it (false). The
                                // indicator for that side is cleared because the drag is over.
                                if (e.GetPosition(framework).Y <= mid)
                                {
                                    item.IsDragIndicatorUp = false;
                                    this.RaiseItemMoved(sourceItem, item, true);
                                }
                                else
                                {
                                    item.IsDragIndicatorDn = false;
                                    this.RaiseItemMoved(sourceItem, item, false);
                                }
                            }
                        }

                        e.Handled = true;
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Navigate To Definition Event

        /// <summary>
        /// Navigation request for an item; every raise in this control passes true, from
        /// double-click, Enter and single-click navigation.
        /// </summary>
        internal event EventHandler<ItemStateChangedEventArgs> ItemStateChanged;

        protected void RaiseItemStateChanged(CodeMapItem item, Boolean flag)
        {
            var handler = this.ItemStateChanged;
            if (handler != null)
            {
                handler(this, new ItemStateChangedEventArgs(item, flag));
            }
        }

        /// <summary>
        /// Handles the double-click on a tree item.
        /// </summary>
        private void OnTreeItemDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Uses the active tree's current selection rather than the sender, so a
                    // double-click acts on whatever the preceding click selected; only the left
                    // button counts.
                    var theItem = this.ActiveTree().SelectedItem as CodeMapItem;
                    if (theItem != null)
                    {
                        e.Handled = true;
                        this.RaiseItemStateChanged(theItem, true);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Active tree
        /// <summary>
        /// Gets the visible tree, falling back to the master tree
        /// </summary>
        public MiniViewTreeView ActiveTree()
        {
            // Checked in a fixed order (main, mini view, history, labeled) and the first visible
            // tree wins. With none visible the main tree is returned, so callers never get null.
            if (this.MainTree.Visibility == Visibility.Visible)
            {
                return this.MainTree;
            }

            if (this.MiniViewTree.Visibility == Visibility.Visible)
            {
                return this.MiniViewTree;
            }

            if (this.HistoryTree.Visibility == Visibility.Visible)
            {
                return this.HistoryTree;
            }

            if (this.LabeledTree.Visibility == Visibility.Visible)
            {
                return this.LabeledTree;
            }

            return this.MainTree;
        }
        #endregion

        #region Mouse Popups

        #region ContextMenu Opened
        /// <summary>
        /// Handler for the Popup mouse context menu opened event
        /// </summary>
        private void OnPopupOpened(Object sender, RoutedEventArgs e)
        {
            try
            {
                // IsPopupVisible marks the tree while the shared menu is open; OnPopupClosed
                // clears it on the tree that is active at that time.
                var popup = this.ActiveTree();
                popup.IsPopupVisible = true;

                var menuItem = popup.SelectedItem as CodeMapItem;

                // Set up the enabled/visible/checked menu items
                var isMultiSelect = this.SelectedItems.Count > 1;
                // Menu items the user chose to hide are stored as flags; each visibility below
                // also requires its flag to be absent.
                var popupItems = new PopupItemFlags(Settings.Default.CM_HiddenPopupItems);
                // Navigation items need one real item from the document: not from metadata, not a
                // workbench container or indicator, not the bookmarks container, and no
                // multi-selection.
                var enabled = menuItem != null && !menuItem.IsFromMetadata &&
                    !menuItem.IsWorkbenchContainer && !menuItem.IsWorkbenchItemIndicator &&
                    !menuItem.IsNamedBookmarksContainer && !isMultiSelect;
                this.GoToDefinitionItem.Visibility = (enabled && !popupItems.HasFlag(PopupItem.GoToDefinition)) ?
                    Visibility.Visible : Visibility.Collapsed;
                // For an implemented interface the go-to command lands on its first member, so the
                // caption changes; the underscore marks the access key.
                this.GoToDefinitionItem.Header = (menuItem != null && menuItem.IsImplementedInterface) ? "Go To _First Item" : "Go To _Definition";
                // menuItem is only dereferenced after enabled, which already requires it to be
                // non-null, so the short-circuit guards it.
                this.GoToEndItem.Visibility = (enabled && !menuItem.IsImplementedInterface && !menuItem.IsRegion && !menuItem.IsNamedBookmark &&
                    !popupItems.HasFlag(PopupItem.GoToEnd)) ? Visibility.Visible : Visibility.Collapsed;
                // Each separator shows only when at least one item of its group shows, so hidden
                // groups leave no stray line.
                this.FirstSeparator.Visibility = (this.GoToDefinitionItem.Visibility == Visibility.Visible || this.GoToEndItem.Visibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;

                this.SelectInCodeItem.Visibility = (enabled && !menuItem.IsImplementedInterface && !menuItem.IsNamedBookmark &&
                    !popupItems.HasFlag(PopupItem.SelectInCode)) ? Visibility.Visible : Visibility.Collapsed;
                this.SecondSeparator.Visibility = this.SelectInCodeItem.Visibility;
                // Rename also requires the shown document itself not to come from metadata, on top
                // of the item checks.
                this.RenameItem.Visibility = (enabled && !menuItem.IsImplementedInterface && !menuItem.IsRegion && !menuItem.IsNamedBookmark
                    && !popupItems.HasFlag(PopupItem.Rename) && !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                this.ThirdSeparator.Visibility = this.RenameItem.Visibility;

                // Clipboard and delete group: a multi-selection always enables it; otherwise the
                // single item must be an editable member, not a workbench item, interface or
                // bookmark. Cut and delete also require the document not to come from metadata.
                enabled = isMultiSelect || (menuItem != null && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer &&
                    !menuItem.IsWorkbenchItemIndicator && !menuItem.IsWorkbenchItem && !menuItem.IsImplementedInterface &&
                    !menuItem.IsNamedBookmark && !menuItem.IsNamedBookmarksContainer);
                this.CutItem.Visibility = (enabled && !popupItems.HasFlag(PopupItem.Cut) && !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                this.CopyItem.Visibility = (enabled && !popupItems.HasFlag(PopupItem.Copy)) ? Visibility.Visible : Visibility.Collapsed;
                this.CopyNameItem.Visibility = (menuItem != null && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer && !menuItem.IsWorkbenchItemIndicator
                    && !menuItem.IsNamedBookmarksContainer && !isMultiSelect
                    && !popupItems.HasFlag(PopupItem.CopyName)) ? Visibility.Visible : Visibility.Collapsed;
                this.RemoveFromGlobalItem.Visibility = (this.options != null && this.options.workbenchVisible && menuItem != null && menuItem.IsWorkbenchItem && !isMultiSelect &&
                    !popupItems.HasFlag(PopupItem.RemoveFromGlobalSolutionShortcuts) && !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                this.DeleteItem.Visibility = (enabled && !popupItems.HasFlag(PopupItem.Delete) && !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                this.FourthSeparator.Visibility = (this.CutItem.IsVisible || this.CopyItem.IsVisible || this.CopyNameItem.IsVisible || this.RemoveFromGlobalItem.IsVisible || this.DeleteItem.IsVisible ?
                    Visibility.Visible : Visibility.Collapsed);

                this.ColorLabelPanel.IsEnabled = (isMultiSelect || (menuItem != null && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer && !menuItem.IsWorkbenchItemIndicator
                    && !menuItem.IsNamedBookmarksContainer && !menuItem.IsImplementedInterface && !menuItem.IsNamedBookmark && !this.IsFromMetadata));
                this.ColorLabelHeader.IsEnabled = this.ColorLabelPanel.IsEnabled;

                // Color flags apply to one item only; with a multi-selection every flag, including
                // Clear, is disabled.
                if (isMultiSelect)
                {
                    this.YellowFlag.IsEnabled = false;
                    this.RedFlag.IsEnabled = false;
                    this.GreenFlag.IsEnabled = false;
                    this.BlueFlag.IsEnabled = false;
                    this.PurpleFlag.IsEnabled = false;
                    this.GrayFlag.IsEnabled = false;
                    this.ClearFlag.IsEnabled = false;
                }
                else
                {
                    // Each flag shows as applied when the item carries that color. Clear is
                    // enabled only when some flag is set and shows as applied when none is.
                    this.YellowFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedYellow);
                    this.RedFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedRed);
                    this.GreenFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedGreen);
                    this.BlueFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedBlue);
                    this.PurpleFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedPurple);
                    this.GrayFlag.IsCurrentlyApplied = (menuItem != null && menuItem.IsFlaggedGray);
                    this.ClearFlag.IsEnabledEx = (menuItem != null && menuItem.IsFlagged);
                    this.ClearFlag.IsEnabled = this.ClearFlag.IsEnabledEx;
                    this.ClearFlag.IsCurrentlyApplied = !this.ClearFlag.IsEnabledEx;
                }

                this.ClearColorLabelsItem.Visibility = (!this.SearchActive() && !isMultiSelect &&
                    !popupItems.HasFlag(PopupItem.ClearColorLabelsInDocument) && !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                this.ColorLabelSeparator.Visibility = (!this.SearchActive()) ? Visibility.Visible : Visibility.Collapsed;

                // Mini view additions need the mini view feature enabled and either a
                // multi-selection or a plain member: no class, interface, region or bookmark.
                enabled = this.options != null && this.options.miniViewEnabled && (isMultiSelect || (menuItem != null && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer &&
                    !menuItem.IsWorkbenchItemIndicator && !menuItem.IsNamedBookmarksContainer && !menuItem.IsImplementedInterface &&
                    !menuItem.IsRegion && !menuItem.IsNamedBookmark && !menuItem.IsClassType));
                this.AddToMiniViewItem.Visibility = enabled && !popupItems.HasFlag(PopupItem.AddToUserDefinedMiniView) && !this.IsFromMetadata ? Visibility.Visible : Visibility.Collapsed;
                this.RemoveFromMiniViewItem.Visibility = !isMultiSelect && enabled && !popupItems.HasFlag(PopupItem.RemoveFromUserDefinedMiniView) && !this.IsFromMetadata ? Visibility.Visible : Visibility.Collapsed;
                this.RemoveAllFromMiniViewItem.Visibility = (this.MiniViewTree.IsVisible && this.MiniViewTree.Items.Count > 0 && !popupItems.HasFlag(PopupItem.RemoveAllFromUserDefinedMiniView) &&
                    !this.IsFromMetadata) ? Visibility.Visible : Visibility.Collapsed;
                // Enabled states are only set while the add item is visible. Add is enabled for a
                // multi-selection or for an item not yet in the mini view; Remove only for an item
                // already in it.
                if (this.AddToMiniViewItem.Visibility == Visibility.Visible)
                {
                    this.AddToMiniViewItem.IsEnabled = isMultiSelect || !menuItem.IsInMiniView;
                    this.RemoveFromMiniViewItem.IsEnabled = menuItem.IsInMiniView;
                }
                this.MiniViewSeparator.Visibility = (this.AddToMiniViewItem.IsVisible || this.RemoveFromMiniViewItem.IsVisible || this.RemoveAllFromMiniViewItem.IsVisible) ?
                    Visibility.Visible : Visibility.Collapsed;

                // Adding to the workbench list requires the workbench to be shown and either a
                // multi-selection or a plain member that is not already a workbench entry.
                this.AddToGlobalItem.Visibility = (this.options != null && this.options.workbenchVisible && (isMultiSelect ||
                    (menuItem != null && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer && !menuItem.IsWorkbenchItem &&
                    !menuItem.IsWorkbenchItemIndicator && !menuItem.IsNamedBookmarksContainer && !menuItem.IsClassType &&
                    !menuItem.IsImplementedInterface && !menuItem.IsRegion)) && !popupItems.HasFlag(PopupItem.AddToGlobalSolutionShortcuts) && !this.IsFromMetadata) ?
                    Visibility.Visible : Visibility.Collapsed;
                this.GlobalSeparator.Visibility = this.AddToGlobalItem.Visibility;

                this.SortMenuItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.Sort) ? Visibility.Visible : Visibility.Collapsed;
                if (this.SortMenuItem.Visibility == Visibility.Visible)
                {
                    // The sort pair mirrors the stored sort order. The by-name caption spells out
                    // the grouping and case options it would use, for example "By Name, With
                    // Grouping, Ignore case".
                    this.SortAsInCodeItem.IsChecked = this.options != null && this.options.sortOrder == SortMethod.AsInCode;
                    this.SortByNameItem.IsChecked = !this.SortAsInCodeItem.IsChecked;
                    this.SortByNameItem.Header = "_By Name" + ((this.options.groupByItemKind || this.options.groupByItemScope) ? ", With Grouping" : string.Empty) +
                        (this.options.sortingIgnoreCase ? ", Ignore case" : ", Case sensitive");
                }
                this.SortSeparator.Visibility = this.SortMenuItem.Visibility;

                this.RefreshItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.Refresh) ? Visibility.Visible : Visibility.Collapsed;
                this.RefreshSeparator.Visibility = this.RefreshItem.Visibility;

                // Expand items stay available during a multi-selection; the collapse items do not.
                this.ExpandRegionsItem.Visibility = !this.SearchActive() && !popupItems.HasFlag(PopupItem.ExpandAllRegions) ? Visibility.Visible : Visibility.Collapsed;
                this.ExpandEverythingItem.Visibility = !this.SearchActive() && !popupItems.HasFlag(PopupItem.ExpandEverything) ? Visibility.Visible : Visibility.Collapsed;
                this.CollapseRegionsItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.CollapseAllRegions) ? Visibility.Visible : Visibility.Collapsed;
                this.CollapseEverythingItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.CollapseEverything) ? Visibility.Visible : Visibility.Collapsed;
                this.ExpandSeparator.Visibility = this.ExpandRegionsItem.IsVisible || this.ExpandEverythingItem.IsVisible || this.CollapseRegionsItem.IsVisible || this.CollapseEverythingItem.IsVisible ? Visibility.Visible : Visibility.Collapsed;

                this.ResetUsageCountItem.Visibility = !this.SearchActive() && menuItem != null && !isMultiSelect && !menuItem.IsFromMetadata && !menuItem.IsWorkbenchContainer && !menuItem.IsWorkbenchItemIndicator && !menuItem.IsNamedBookmarksContainer &&
                    !menuItem.IsImplementedInterface && !menuItem.IsNamedBookmark && !popupItems.HasFlag(PopupItem.ResetItemUsageCount) && !this.IsFromMetadata ? Visibility.Visible : Visibility.Collapsed;
                this.ClearUsageItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.ClearAllTimeUsageData) && !this.IsFromMetadata ? Visibility.Visible : Visibility.Collapsed;
                this.UsageSeparator.Visibility = (this.ResetUsageCountItem.IsVisible || this.ClearUsageItem.IsVisible) ? Visibility.Visible : Visibility.Collapsed;

                this.ClearHistoryItem.Visibility = !this.SearchActive() && !isMultiSelect && !popupItems.HasFlag(PopupItem.ClearLocalHistory) && !this.IsFromMetadata ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region ContextMenu Closed
        /// <summary>
        /// Handler for the Popup mouse context menu closed event
        /// </summary>
        private void OnPopupClosed(Object sender, RoutedEventArgs e)
        {
            try
            {
                var popup = this.ActiveTree();
                popup.IsPopupVisible = false;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Context menu events
        /// <summary>
        /// Carries each menu, flag and toolbar command to the listener; the item is null for
        /// document-wide commands such as refresh, sort and clear history.
        /// </summary>
        internal event EventHandler<CommandRequestedEventArgs> CommandRequested;

        protected void RaiseCommandRequested(PopupCommand command, CodeMapItem item)
        {
            var handler = this.CommandRequested;
            if (handler != null)
            {
                handler(this, new CommandRequestedEventArgs(command, item));
            }
        }

        /// <summary>
        /// Maps the clicked flag control, by its XAML name, to a flag command for the active tree's
        /// selected item and closes the menu. Without a selected item nothing is raised and the
        /// menu stays open.
        /// </summary>
        private void OnFlagButtonClick(Object sender, MouseButtonEventArgs e)
        {
            var flag = sender as FlagControl;
            if (sender == null || flag == null)
            {
                return;
            }

            var selectedItem = this.ActiveTree().SelectedItem as CodeMapItem;
            if (selectedItem == null)
            {
                return;
            }

            if (flag != null)
            {
                switch (flag.Name)
                {
                    case "RedFlag": this.RaiseCommandRequested(PopupCommand.FlagRed, selectedItem); break;
                    case "GreenFlag": this.RaiseCommandRequested(PopupCommand.FlagGreen, selectedItem); break;
                    case "YellowFlag": this.RaiseCommandRequested(PopupCommand.FlagYellow, selectedItem); break;
                    case "BlueFlag": this.RaiseCommandRequested(PopupCommand.FlagBlue, selectedItem); break;
                    case "PurpleFlag": this.RaiseCommandRequested(PopupCommand.FlagPurple, selectedItem); break;
                    case "GrayFlag": this.RaiseCommandRequested(PopupCommand.FlagGray, selectedItem); break;
                    case "ClearFlag": this.RaiseCommandRequested(PopupCommand.FlagClear, selectedItem); break;
                }

                this.ItemPopupMenu.IsOpen = false;
            }
        }

        /// <summary>
        /// Dispatches by the clicked menu item's XAML name; a name not listed does nothing.
        /// </summary>
        private void OnPopupMenuClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                // e.Source is the menu item whose Click routed here, so one handler serves the
                // whole menu.
                var menuItem = e.Source as MenuItem;
                if (menuItem == null)
                {
                    return;
                }

                var selectedItem = this.ActiveTree().SelectedItem as CodeMapItem;
                switch (menuItem.Name)
                {
                    case "GoToDefinitionItem": this.RaiseCommandRequested(PopupCommand.GoToDefinition, selectedItem); break;
                    case "GoToEndItem": this.RaiseCommandRequested(PopupCommand.GoToEnd, selectedItem); break;
                    case "SelectInCodeItem": this.RaiseCommandRequested(PopupCommand.SelectInCode, selectedItem); break;
                    case "RenameItem": this.RaiseCommandRequested(PopupCommand.Rename, selectedItem); break;
                    case "CutItem": this.RaiseCommandRequested(PopupCommand.Cut, selectedItem); break;
                    case "CopyItem": this.RaiseCommandRequested(PopupCommand.Copy, selectedItem); break;
                    // Copy name is the only command done inside this control: the item's text goes
                    // to the clipboard and a status message confirms it, with no event raised.
                    case "CopyNameItem":
                        if (selectedItem == null)
                        {
                            break;
                        }
                        Clipboard.SetText(selectedItem.Text);
                        this.ShowMessage("Item name copied to clipboard", MessageKind.Info);
                        break;
                    case "DeleteItem": this.RaiseCommandRequested(PopupCommand.Delete, selectedItem); break;
                    case "AddToGlobalItem": this.RaiseCommandRequested(PopupCommand.AddToGlobalSolutionShortcuts, selectedItem); break;
                    case "RemoveFromGlobalItem": this.RaiseCommandRequested(PopupCommand.RemoveFromGlobalSolutionShortcuts, selectedItem); break;
                    case "AddToMiniViewItem": this.RaiseCommandRequested(PopupCommand.AddToUserDefinedMiniView, selectedItem); break;
                    case "RemoveFromMiniViewItem": this.RaiseCommandRequested(PopupCommand.RemoveFromUserDefinedMiniView, selectedItem); break;
                    case "RemoveAllFromMiniViewItem": this.RaiseCommandRequested(PopupCommand.RemoveAllFromUserDefinedMiniView, null); break;
                    case "ClearColorLabelsItem": this.RaiseCommandRequested(PopupCommand.ClearColorLabelsInDocument, null); break;
                    // The sort pair is updated at once, before the listener acts on the change, so
                    // the menu reads correctly when next opened.
                    case "SortAsInCodeItem":
                        this.SortAsInCodeItem.IsChecked = true;
                        this.SortByNameItem.IsChecked = false;
                        this.RaiseCommandRequested(PopupCommand.SortAsInCode, null); break;
                    case "SortByNameItem":
                        this.SortByNameItem.IsChecked = true;
                        this.SortAsInCodeItem.IsChecked = false;
                        this.RaiseCommandRequested(PopupCommand.SortByName, null); break;
                    case "SortMoreOptionsItem": this.RaiseCommandRequested(PopupCommand.SortMoreOptions, null); break;
                    case "RefreshItem": this.RaiseCommandRequested(PopupCommand.Refresh, null); break;
                    case "ExpandEverythingItem": this.RaiseCommandRequested(PopupCommand.ExpandAll, null); break;
                    case "CollapseEverythingItem": this.RaiseCommandRequested(PopupCommand.CollapseAll, null); break;
                    case "ExpandRegionsItem": this.RaiseCommandRequested(PopupCommand.ExpandAllRegions, null); break;
                    case "CollapseRegionsItem": this.RaiseCommandRequested(PopupCommand.CollapseAllRegions, null); break;
                    case "ClearHistoryItem": this.RaiseCommandRequested(PopupCommand.ClearHistory, null); break;
                    case "ClearUsageItem": this.RaiseCommandRequested(PopupCommand.ClearAllTimeUsageData, null); break;
                    case "ResetUsageCountItem": this.RaiseCommandRequested(PopupCommand.ResetItemUsageCount, selectedItem); break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #endregion

        #region Resize

        #region Splitter drag events
        /// <summary>
        /// Event signature from resize event within codemap margin to notify case
        /// when width changed by dragging the splitter.
        /// </summary>
        /// <value></value>
        internal event EventHandler<WidthChangedEventArgs> WidthChanged;

        #region Splitter width drag events
        /// <summary>
        /// The width argument only matters for Resize; Collapse, Restore, Show and Hide are raised
        /// with 0.
        /// </summary>
        internal void RaiseWidthChanged(Int32 width, SplitterAction action)
        {
            var handler = this.WidthChanged;
            if (handler != null)
            {
                handler(this, new WidthChangedEventArgs(width, action));
            }
        }

        /// <summary>
        /// Collapsed strip width in device-independent pixels. The splitter drag treats exactly
        /// this width as the collapsed state and accepts normal resizes from one pixel above it.
        /// </summary>
        public Int32 CollapsedWidth()
        {
            return 6;
        }

        public Int32 ExpandedWidth()
        {
            return 18;
        }

        private void OnSplitterPreviewMouseMove(Object sender, MouseEventArgs e)
        {
            try
            {
                // When docked left, positions are measured against the active tree; when docked
                // right, against the editor's visual element.
                IInputElement relativeTo = this.ViewState() == DockSide.Left ? (IInputElement)this.ActiveTree() : this.editorView.VisualElement;
                var startPt = e.GetPosition(relativeTo);

                // The first move, and any move without the left button, only records the point; a
                // resize uses the change since the previous recorded move.
                if (e.LeftButton == MouseButtonState.Pressed &&
                    lastMousePoint.HasValue)
                {
                    if (startPt.X != lastMousePoint.Value.X)
                    {
                        // Horizontal change since the last move. Docked right, dragging left
                        // widens the margin, so the sign is flipped: moving from x=200 to x=190
                        // gives -10, which becomes +10.
                        var bwdAdjust = startPt.X - lastMousePoint.Value.X;

                        // Invert adjustment direction for drag to adjust direction
                        if (this.ViewState() == DockSide.Right)
                        {
                            bwdAdjust = -bwdAdjust;
                        }

                        var newWidth = this.Width + bwdAdjust;
                        // Docked mode: widths from 7 to 1000 resize, landing exactly on 6 requests
                        // a collapse, anything else is ignored. With width 10, a drag of -4 gives
                        // 6 and collapses; -5 gives 5 and does nothing. Resized widths are
                        // truncated to whole pixels.
                        if (!this.collapsedMode)
                        {
                            if (newWidth >= this.CollapsedWidth() + 1 && newWidth <= 1000)
                            {
                                this.RaiseWidthChanged((Int32)newWidth, SplitterAction.Resize);
                            }
                            else if (newWidth == this.CollapsedWidth())
                            {
                                this.RaiseWidthChanged(0, SplitterAction.Collapse);
                            }
                        }
                        else if (newWidth >= 50 && newWidth <= 1000)
                        {
                            // Auto-hide mode only resizes between 50 and 1000 pixels; dragging
                            // never collapses in that mode.
                            this.RaiseWidthChanged((Int32)newWidth, SplitterAction.Resize);
                        }
                    }
                }

                // Recorded on every move, pressed or not, into the field shared by all margins.
                lastMousePoint = startPt;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// The width a drag sets is saved once, when the drag ends.
        /// </summary>
        private void OnSplitterDragCompleted(Object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            try
            {
                // A press and release without horizontal movement skips the save.
                if (e.HorizontalChange != 0)
                {
                    Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Width Handlers
        /// <summary>
        /// Restores the content: shows it in auto-hide mode, otherwise
        /// restores the width when the margin is at its collapsed width.
        /// </summary>
        public void RestoreSplitter()
        {
            // Docked mode restores only from the exact collapsed width, so a call at any other
            // width does nothing; auto-hide mode expands the content instead.
            if (this.collapsedMode)
            {
                this.ShowContent();
            }
            else
            {
                if (this.Width == this.CollapsedWidth())
                {
                    this.RaiseWidthChanged(0, SplitterAction.Restore);
                }
            }
        }

        /// <summary>
        /// Double-click to toggle visibility of code map margin
        /// via the width splitter.
        /// </summary>
        private void OnSplitterDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            // Auto-hide mode ignores double-clicks. Docked mode toggles: at exactly 6 pixels it
            // requests a restore, at any other width a collapse.
            if (this.collapsedMode)
            {
                return;
            }

            try
            {
                this.RaiseWidthChanged(0, this.Width == this.CollapsedWidth() ? SplitterAction.Restore : SplitterAction.Collapse);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Width Splitter Hover Visibility
        /// <summary>
        /// Sets the colors of the splitter when editor bar indicator gets enabled/disabled
        /// </summary>
        public void UpdateSplitterGray(Boolean useLightColors)
        {
            // The light option reuses the blue splitter color; otherwise the gray is derived from
            // the editor background, lightened by 0.20 on dark themes and darkened by 0.05 on
            // light ones, so backgroundColor must be set first.
            if (useLightColors)
            {
                this.Resources["colorSplitterDynamicGray"] = this.Resources["colorSplitterBlue"];
            }
            else
            {
                this.Resources["colorSplitterDynamicGray"] = ThemeHelper.AdjustColor(this.backgroundColor, this.UseDarkTheme() ? +0.20f : -0.05f);
            }
            this.RightSplitter.InvalidateVisual();
        }

        /// <summary>
        /// Gets reference to the scroll viewer in the active tree
        /// </summary>
        public ScrollViewer ContentScrollViewer()
        {
            // Relies on the tree template putting a border first with the scroll viewer as its
            // first child; any other layout yields null.
            var treeViewBorder = VisualTreeHelper.GetChild(this.ActiveTree(), 0);
            if (treeViewBorder != null)
            {
                return VisualTreeHelper.GetChild(treeViewBorder, 0) as ScrollViewer;
            }

            return null;
        }

        /// <summary>
        /// Collapses the CodeMAP content
        /// </summary>
        private void HideContent()
        {
            // The listener is told to hide first, then the collapsed strip replaces the content;
            // ShowContent runs the same two steps in the other direction.
            this.RaiseWidthChanged(0, SplitterAction.Hide);
            this.SetContentVisible(false);
        }

        /// <summary>
        /// Expands the CodeMAP content
        /// </summary>
        private void ShowContent()
        {
            this.RaiseWidthChanged(0, SplitterAction.Show);
            this.SetContentVisible(true);
        }

        private void SetContentVisible(Boolean visible)
        {
            // Visible content means the collapsed strip is hidden and both splitters shown, and
            // the reverse; the left splitter always copies the right one's visibility.
            this.CollapsedPanel.Visibility = visible ? Visibility.Collapsed : Visibility.Visible;
            this.RightSplitter.Visibility = !visible ? Visibility.Collapsed : Visibility.Visible;
            this.LeftSplitter.Visibility = this.RightSplitter.Visibility;
        }

        #region Handler for mouse over left indicator bar (resize splitter in collapsed state)
        private void ScheduleExpand()
        {
            // Creates one 250 ms idle-priority timer on first use. While the panel or caption is
            // hovered each call restarts it; otherwise a pending expand is cancelled.
            if (this.expandTimer == null)
            {
                this.expandTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 250), DispatcherPriority.ApplicationIdle,
                    this.OnExpandTimerTick, Dispatcher.CurrentDispatcher);
            }
            if (this.panelHovered ||
                this.labelHovered)
            {
                TextHelpers.RestartTimer(this.expandTimer);

            }
            else if (this.expandTimer.IsEnabled)
            {
                this.expandTimer.Stop();
            }
        }

        /// <summary>
        /// Shows the docked codemap pane.
        /// </summary>
        private void OnExpandLabelMouseEnter(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            // All caption and panel expand handlers act only in auto-hide mode.
            this.labelHovered = true;
            try
            {
                this.ScheduleExpand();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnExpandLabelMouseLeave(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            this.labelHovered = false;
        }

        private void OnExpandLabelClick(Object sender, MouseButtonEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            try
            {
                // A click on the caption expands at once, skipping the hover delay.
                this.ShowContent();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnPanelMouseEnter(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            this.panelHovered = true;
            // Hovering the panel arms the expand only when the caption isn't already hovered and
            // the option that limits expanding to caption hover is off.
            if (!this.labelHovered && !this.options.inAutoHideModeShowOnlyOnLabelHover)
            {
                try
                {
                    this.ScheduleExpand();
                }
                catch (Exception ex)
                {
                    DebugLog.LogException(ex);
                }
            }
        }

        private void OnPanelMouseLeave(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            this.panelHovered = false;
        }

        private void OnExpandTimerTick(Object sender, EventArgs e)
        {
            try
            {
                if (this.expandTimer.IsEnabled)
                {
                    this.expandTimer.Stop();
                }

                // Expands only if the panel is still reported hovered when the delay ends, so
                // briefly passing over it does nothing; a delay armed from the caption also
                // depends on this check.
                if (this.panelHovered)
                {
                    this.ShowContent();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Handler for mouse leave with time delay
        private void ScheduleHoverTimer()
        {
            // 250 ms idle-priority timer created on first use. With the pointer outside the margin
            // it restarts; with the pointer inside any pending hide is cancelled.
            if (this.mouseOverTimer == null)
            {
                this.mouseOverTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 250), DispatcherPriority.ApplicationIdle, this.OnHoverTimerTick, Dispatcher.CurrentDispatcher);
            }
            if (!this.pointerInside)
            {
                TextHelpers.RestartTimer(this.mouseOverTimer);
            }
            else if (this.mouseOverTimer.IsEnabled)
            {
                this.mouseOverTimer.Stop();
            }
        }

        /// <summary>
        /// Hides the codemap pane once the pointer has left it
        /// </summary>
        private void OnHoverTimerTick(Object sender, EventArgs e)
        {
            try
            {
                if (this.mouseOverTimer.IsEnabled)
                {
                    this.mouseOverTimer.Stop();
                }

                // Hides only if the pointer is still outside after the delay, so briefly crossing
                // the edge keeps the panel open.
                if (!this.pointerInside)
                {
                    this.HideContent();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Handler for mouse-hovered events

        private void OnTreeMouseEnter(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            // Marks the pointer as inside in auto-hide mode; OnMarginMouseEnter sets the same flag
            // in any mode.
            this.pointerInside = true;
        }

        private void OnCollapsedMouseLeave(Object sender, MouseEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            this.pointerInside = false;
            try
            {
                // With the no-autohide-on-focus option on, keyboard focus inside the margin keeps
                // it open; OnMarginLostFocus schedules the hide once focus leaves.
                if (!this.noAutohideOnFocus ||
                    !this.IsKeyboardFocusWithin)
                {
                    this.ScheduleHoverTimer();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Hides the inherited IsMouseOver: code holding this type sees the flag kept by the enter
        /// and leave handlers, while code holding a UIElement reference sees the framework's own
        /// value.
        /// </summary>
        public Boolean IsMouseOver
        {
            get
            {
                return this.pointerInside;
            }
        }

        private void OnMarginMouseEnter(Object sender, MouseEventArgs e)
        {
            this.pointerInside = true;
        }

        private void OnMarginMouseLeave(Object sender, MouseEventArgs e)
        {
            // The flag is cleared in every mode, but the delayed hide only applies in auto-hide
            // mode.
            this.pointerInside = false;
            if (!this.collapsedMode)
            {
                return;
            }

            try
            {
                if (!this.noAutohideOnFocus ||
                    !this.IsKeyboardFocusWithin)
                {
                    this.ScheduleHoverTimer();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnMarginLostFocus(Object sender, RoutedEventArgs e)
        {
            if (!this.collapsedMode)
            {
                return;
            }

            try
            {
                // Losing focus schedules the hide; ScheduleHoverTimer cancels it again if the
                // pointer is still inside.
                this.ScheduleHoverTimer();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion
        #endregion

        #endregion

        #endregion

        #region Filter Handling

        #region Filter textbox got focus
        private void OnFilterGotFocus(Object sender, RoutedEventArgs e)
        {
            try
            {
                this.filterFocused = true;
                // The prompt is placeholder text stored in the box itself. On focus it is removed
                // and the input colors applied, with the resulting TextChanged suppressed so no
                // empty filter is raised.
                if (this.FilterBox.Text.Equals("Enter text to filter by..."))
                {
                    this.suppressFilterEvent = true;

                    this.FilterBox.Foreground = this.Resources["brushForegroundForFilterBy"] as SolidColorBrush;
                    this.FilterBox.CaretBrush = this.Resources["brushForegroundForFilterBy"] as SolidColorBrush;

                    this.FilterBox.Text = string.Empty;
                }
                else
                {
                    // A committed filter shows as "Filtered by: " plus the text; the 13-character
                    // prefix is stripped for editing and the text selected so typing replaces it.
                    // "Filtered by: Save" becomes "Save".
                    if (this.FilterBox.Text.StartsWith("Filtered by: "))
                    {
                        this.suppressFilterEvent = true;
                        this.FilterBox.Text = this.FilterBox.Text.Substring(13);
                    }

                    this.FilterBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Filter textbox lost focus
        private void OnFilterLostFocus(Object sender, RoutedEventArgs e)
        {
            try
            {
                // The filter area starts fading out only when the box is empty, the pointer is off
                // it and the always-visible option is off.
                if (!this.FilterBox.IsMouseOver &&
                    this.FilterBox.Text.Length == 0)
                {
                    this.filterFocused = false;
                    if (!Settings.Default.CM_FilterAlwaysVisible)
                    {
                        this.ScheduleFilterHide();
                    }
                }

                // Empty text gets the prompt back; any other user text is shown with the prefix,
                // and the TextChanged it causes is suppressed so the prefix never reaches the
                // filter listener.
                if (this.FilterBox.Text.Length == 0)
                {
                    this.ShowFilterPrompt();
                }
                else if (!this.FilterBox.Text.Equals("Enter text to filter by...") &&
                    !this.FilterBox.Text.StartsWith("Filtered by: "))
                {
                    this.suppressFilterEvent = true;
                    this.FilterBox.Text = "Filtered by: " + this.FilterBox.Text;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void ShowFilterPrompt()
        {
            // The suppression flag is set before the text is written because that write raises
            // TextChanged, which would otherwise send the prompt as a filter.
            this.suppressFilterEvent = true;

            this.FilterBox.Foreground = this.Resources["brushForegroundForFilterByPrompt"] as SolidColorBrush;
            this.FilterBox.CaretBrush = this.Resources["brushForegroundForFilterByPrompt"] as SolidColorBrush;

            this.FilterBox.Text = "Enter text to filter by...";
            this.FilterBox.IsTextFilterEntered = false;
        }
        #endregion

        #region Filter by text changed
        /// <summary>
        /// Listeners receive the box text as typed; a cleared filter is sent as an empty string.
        /// </summary>
        public event EventHandler<FilterChangedEventArgs> FilterChanged;

        protected void RaiseFilterChanged(String text)
        {
            var handler = this.FilterChanged;
            if (handler != null)
            {
                handler(this, new FilterChangedEventArgs(text));
            }
        }

        private void OnFilterTextChanged(Object sender, TextChangedEventArgs e)
        {
            try
            {
                // Consumes the one-shot suppression and returns, so the flag covers exactly one
                // change.
                if (this.suppressFilterEvent)
                {
                    this.suppressFilterEvent = false;
                    return;
                }

                // The first real input marks the box as holding a filter; the mark stays until
                // ShowFilterPrompt resets it.
                if (this.FilterBox.Text.Length > 0 &&
                    !this.FilterBox.Text.Equals("Enter text to filter by...") &&
                    !this.FilterBox.IsTextFilterEntered)
                {
                    this.FilterBox.IsTextFilterEntered = true;
                }

                // Raised for every change that is not suppressed, including the user deleting all
                // text.
                this.RaiseFilterChanged(this.FilterBox.Text);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Filter textbox keydown
        private void OnFilterKeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                // Escape clears the filter. Enter moves focus to the active tree, which also runs
                // the lost-focus handling that adds the "Filtered by: " prefix.
                switch (e.Key)
                {
                    case Key.Escape:
                        {
                            this.ClearFilterText();
                        }
                        break;
                    case Key.Enter:
                        {
                            this.ActiveTree().Focus();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Filter clear search click
        private void OnFilterClearClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.ClearFilterText();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void ClearFilterText()
        {
            // Does nothing while the prompt is showing. Otherwise it raises an empty filter only
            // if the box held text, restores the prompt and moves focus to the tree.
            if (!this.FilterBox.Text.Equals("Enter text to filter by..."))
            {
                if (this.FilterBox.Text.Length > 0)
                {
                    this.RaiseFilterChanged(string.Empty);
                }
                this.ShowFilterPrompt();

                // Focus to clear highlighting
                this.ActiveTree().Focus();
            }
        }
        #endregion

        #region Help icon click
        private void OnFilterEmptyClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Options icon click
        private void OnOptionsClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens a modal item-kind filter dialog on the settings object; only OK triggers a
                // refresh request.
                var dialog = new ItemKindFilterForm(this.options);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.RaiseCommandRequested(PopupCommand.Refresh, null);
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Fade-in filter area
        private void SetFiltering(Boolean filtering)
        {
            // The filtering state lives on the main tree only, whichever tree is showing.
            this.MainTree.IsFiltering = filtering;
        }

        private void StopFiltering()
        {
            this.SetFiltering(false);
        }
        private void StartFiltering()
        {
            this.SetFiltering(true);
        }

        private void ScheduleFiltering()
        {
            // Same debounce as ScheduleExpand: a 250 ms idle-priority timer restarted while the
            // search icon is hovered and stopped otherwise.
            if (this.searchTimer == null)
            {
                this.searchTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 250), DispatcherPriority.ApplicationIdle,
                    this.OnSearchTimerTick, Dispatcher.CurrentDispatcher);
            }
            if (this.searchHovered)
            {
                TextHelpers.RestartTimer(this.searchTimer);
            }
            else if (this.searchTimer.IsEnabled)
            {
                this.searchTimer.Stop();
            }
        }

        private void OnSearchMouseEnter(Object sender, MouseEventArgs e)
        {
            this.searchHovered = true;
            try
            {
                this.ScheduleFiltering();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnSearchMouseLeave(Object sender, MouseEventArgs e)
        {
            this.searchHovered = false;
        }

        private void OnSearchClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.StartFiltering();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnSearchTimerTick(Object sender, EventArgs e)
        {
            try
            {
                if (this.searchTimer.IsEnabled)
                {
                    this.searchTimer.Stop();
                }

                // Starts filtering only if the pointer is still on the icon when the delay ends;
                // OnSearchClick skips the delay.
                if (this.searchHovered)
                {
                    this.StartFiltering();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Fade-out filter area

        private void ScheduleFilterHide()
        {
            if (this.filterHideTimer == null)
            {
                // One second idle-priority timer that restarts only while the filter isn't
                // focused; if focus or hover returns before it fires, the tick finds filterFocused
                // set and leaves filtering on.
                this.filterHideTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 1, 0), DispatcherPriority.ApplicationIdle,
                    this.OnFilterHideTimerTick, Dispatcher.CurrentDispatcher);
            }
            if (!this.filterFocused)
            {
                TextHelpers.RestartTimer(this.filterHideTimer);
            }
            else if (this.filterHideTimer.IsEnabled)
            {
                this.filterHideTimer.Stop();
            }
        }

        private void OnFilterHideTimerTick(Object sender, EventArgs e)
        {
            try
            {
                if (this.filterHideTimer.IsEnabled)
                {
                    this.filterHideTimer.Stop();
                }

                if (!this.filterFocused)
                {
                    this.StopFiltering();
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnFilterMouseEnter(Object sender, MouseEventArgs e)
        {
            // Pointer over the filter area counts as focus for the fade-out logic, so the area
            // stays while hovered.
            this.filterFocused = true;
        }

        private void OnFilterMouseLeave(Object sender, MouseEventArgs e)
        {
            try
            {
                // Leaving does not start the fade-out while the box has keyboard focus or holds
                // real text, meaning anything other than empty or the prompt.
                if (this.FilterBox.IsKeyboardFocused ||
                    (this.FilterBox.Text.Length != 0 &&
                    !this.FilterBox.Text.Equals("Enter text to filter by...")))
                {
                    return;
                }

                this.filterFocused = false;
                if (!Settings.Default.CM_FilterAlwaysVisible)
                {
                    this.ScheduleFilterHide();
                }
            }

            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        #endregion

        #region Item selection changed

        /// <summary>
        /// Raised when a container's expansion is toggled by a click; the flag is true when the
        /// item ended up collapsed.
        /// </summary>
        internal event EventHandler<ItemSelectionChangedEventArgs> ItemSelectionChanged;

        protected void RaiseItemSelectionChanged(CodeMapItem item, Boolean flag)
        {
            var handler = this.ItemSelectionChanged;
            if (handler != null)
            {
                // The event arguments carry the tree that is active when the event is raised.
                handler(this, new ItemSelectionChangedEventArgs(item, this.ActiveTree(), flag));
            }
        }

        #endregion

        #region Selection methods
        /// <summary>
        /// Flags the named item that is clicked in the Master tree view to
        /// indicate it should be included in the selection.
        /// </summary>
        private void ToggleMultiSelect(CodeMapItem item)
        {
            // Check for valid selection
            if (item == null ||
                item.IsClassType ||
                item.IsRegion ||
                item.IsImplementedInterface ||
                item.IsNamedBookmark ||
                item.IsNamedBookmarksContainer ||
                item.IsFromMetadata ||
                item.IsWorkbenchContainer ||
                item.IsWorkbenchItem ||
                item.IsWorkbenchItemIndicator)
            {
                // Only plain members may join a multi-selection; classes, regions, interfaces,
                // bookmarks, metadata and workbench entries are refused with a message and the
                // selection left as it is.
                this.ShowMessage("You can only select type members", MessageKind.Problem);
                return;
            }

            // Toggles membership: a multi-selected item leaves both the dictionary and its flags,
            // an unselected one joins both. The ContainsKey checks keep them consistent even if
            // they drifted, since Dictionary.Add throws on a duplicate Id.
            if (item.IsMultiSelected)
            {
                if (this.SelectedItems.ContainsKey(item.Id))
                {
                    this.SelectedItems.Remove(item.Id);
                }
                item.IsSelected = false;
                item.IsMultiSelected = false;
            }
            else
            {
                if (!this.SelectedItems.ContainsKey(item.Id))
                {
                    this.SelectedItems.Add(item.Id, item);
                }
                item.IsMultiSelected = true;
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Removes all prior multi-select items from the selection
        /// </summary>
        public void ClearMultiSelection()
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }
            
            // Iterates a copy of the values, so changes to the dictionary during the loop cannot
            // break the enumeration; the dictionary is emptied afterwards.
            foreach (CodeMapItem item in new List<CodeMapItem>(this.SelectedItems.Values))
            {
                item.IsMultiSelected = false;
                item.IsSelected = false;
            }
            this.SelectedItems.Clear();
        }

        #endregion

        #endregion

        #region Problem handling
        public void ShowMessage(String message, MessageKind kind)
        {
            // Messages show only while the message panel is visible; otherwise the call returns
            // without showing anything.
            if (this.MessagePanel.Visibility != Visibility.Visible)
            {
                return;
            }

            this.TitleLabel.Text = message;
            // The Info kind uses the info brush; every other kind uses the problem brush.
            this.Resources["brushProblem"] = (kind == MessageKind.Info) ? this.Resources["brushMessageInfo"] : this.Resources["brushMessageProblem"];

            this.MessageBorder.Visibility = Visibility.Visible;

            // Fades the message border in over 100 ms. When it finishes, OnMessageShown starts a
            // 3.5 second hold, then OnMessageHideTimer fades it out over 1.5 seconds and
            // OnMessageHidden hides it.
            var sb = new System.Windows.Media.Animation.Storyboard();
            var duration = new TimeSpan(0, 0, 0, 0, 100);

            var problem = new System.Windows.Media.Animation.DoubleAnimation
            {
                From = 0.0,
                To = 1.0,
                Duration = new Duration(duration)
            };

            System.Windows.Media.Animation.Storyboard
            .SetTargetName(problem, this.MessageBorder.Name);

            System.Windows.Media.Animation.Storyboard
            .SetTargetProperty(problem, new PropertyPath(UIElement.OpacityProperty));

            sb.Children.Add(problem);
            // A new storyboard and animation are built for each message, so each Completed handler
            // is attached once.
            problem.Completed += this.OnMessageShown;
            sb.Begin(this.MessageBorder);
        }

        private void OnMessageShown(Object sender, EventArgs e)
        {
            try
            {
                if (this.notificationTimer == null)
                {
                    this.notificationTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 3500), DispatcherPriority.Normal,
                this.OnMessageHideTimer, Dispatcher.CurrentDispatcher);
                }
                // The hold timer is stopped and restarted, so a newer message gets the full 3.5
                // seconds.
                if (this.notificationTimer.IsEnabled)
                {
                    this.notificationTimer.Stop();
                }
                this.notificationTimer.Start();
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnMessageHideTimer(Object sender, EventArgs e)
        {
            try
            {
                if (this.notificationTimer.IsEnabled)
                {
                    this.notificationTimer.Stop();
                }

                var sb = new System.Windows.Media.Animation.Storyboard();
                var duration = new TimeSpan(0, 0, 0, 0, 1500);

                var problem = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = 1.0,
                    To = 0.0,
                    Duration = new Duration(duration)
                };

                System.Windows.Media.Animation.Storyboard
                .SetTargetName(problem, this.MessageBorder.Name);

                System.Windows.Media.Animation.Storyboard
                .SetTargetProperty(problem, new PropertyPath(UIElement.OpacityProperty));

                sb.Children.Add(problem);
                problem.Completed += this.OnMessageHidden;
                sb.Begin(this.MessageBorder);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnMessageHidden(Object sender, EventArgs e)
        {
            try
            {
                this.MessageBorder.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Selects the item behind the element the click hit, through its DataContext, and returns
        /// true. Clicks on the expand arrow or favorite star return false without touching the
        /// selection, and hitting an element with no item context deselects the active tree's
        /// current item.
        /// </summary>
        private Boolean TrySelectOnMouseDown(Object sender, MouseButtonEventArgs e)
        {
            var frame = (e.OriginalSource as FrameworkElement);
            if (frame != null)
            {
                if (frame.Name.Equals("imageExpandCollapse"))
                {
                    return false;
                }

                if (frame.Name.Equals("imageFavorite"))
                {
                    return false;
                }

                var theItem = frame.DataContext as CodeMapItem;
                if (theItem != null)
                {
                    theItem.IsSelected = true;
                    return true;
                }

                theItem = this.ActiveTree().SelectedItem as CodeMapItem;
                if (theItem != null)
                {
                    theItem.IsSelected = false;
                }
            }

            return false;
        }
        #endregion

        #region Font size
        /// <summary>
        /// Applies a new font size for the buffers within CodeSMART,
        /// which is the trees and parameter list treeview
        /// </summary>
        /// <param name="size">
        /// Font size
        /// </param>
        public void SetFontSize(Int32 size)
        {
            this.MainTree.FontSize = size;
            this.HistoryTree.FontSize = size;
            this.LabeledTree.FontSize = size;
            this.MiniViewTree.FontSize = size;
        }
        #endregion

        #region Keyboard handling
        /// <summary>
        /// Resets the multi-selected items when the master TreeView selection changes
        /// </summary>
        private void OnSelectedItemChanged(Object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // Selection changes during a mouse press (mouseDownActive) or while KeepSelection is
            // set leave the multi-selection in place; keyboard moves and other changes clear it.
            if (!this.mouseDownActive && !this.KeepSelection)
            {
                this.ClearMultiSelection();
            }
        }

        /// <summary>
        /// Handle main keyboard events
        /// </summary>
        private void OnTreeKeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                CodeMapItem selectedItem = null;
                // If reading the selection throws, the key is handled as if nothing were selected.
                try
                {
                    selectedItem = this.ActiveTree().SelectedItem as CodeMapItem;
                }
                catch
                {
                    // Ignore exception
                }

                switch (e.Key)
                {
                    // Enter navigates to the selected item, just like a double-click.
                    case Key.Return:
                        if (selectedItem != null)
                        {
                            e.Handled = true;
                            this.RaiseItemStateChanged(selectedItem, true);
                        }
                        break;
                    // Left and numeric minus are swallowed unless the selection is a container
                    // (class, interface, region or bookmarks container), so the tree's own
                    // collapse on those keys only reaches containers.
                    case Key.Left:
                    case Key.Subtract:
                        if (selectedItem == null ||
                            !(selectedItem.IsClassType ||
                            selectedItem.IsImplementedInterface ||
                            selectedItem.IsRegion ||
                            selectedItem.IsNamedBookmarksContainer))
                        {
                            e.Handled = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region TreeViewItem Expand/Collapse animation events
        /// <summary>
        /// Handles expanding multi-select master treeview items
        /// Workaround for expansion bug in .NET 3.5:
        /// http://msdn.microsoft.com/en-us/library/bb613571.aspx
        /// </summary>
        private void OnTreeItemExpanded(Object sender, RoutedEventArgs e)
        {
            try
            {
                var item = e.OriginalSource as TreeViewItem;
                if (item != null)
                {
                    ItemsPresenter host = null;
                    try
                    {
                        host = item.Template.FindName("itemsPresenter", item) as ItemsPresenter;
                    }
                    catch
                    {
                        // Ignore exception
                    }

                    if (host != null)
                    {
                        var tree = this.ActiveTree();
                        // Grows the child host from zero to full height over 150 ms and fades its
                        // opacity in over 400 ms. With animations off both durations are 0, so the
                        // final state is immediate; the fade only checks the tree's flag, not the
                        // setting.
                        var transform = new ScaleTransform(1D, 0D);
                        var animation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(
                            this.useAnimations && tree.UseAnimations ? 150 : 0)));

                        host.LayoutTransform = transform;
                        transform.BeginAnimation(ScaleTransform.ScaleYProperty, animation);

                        var animationFade = new DoubleAnimation(0, 1,
                            new Duration(TimeSpan.FromMilliseconds(tree.UseAnimations ? 400 : 0)));
                        host.BeginAnimation(UIElement.OpacityProperty, animationFade);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Handles collapsing multi-select master treeview items
        /// Workaround for collapse bug in .NET 3.5:
        /// http://msdn.microsoft.com/en-us/library/bb613571.aspx
        /// </summary>
        private void OnTreeItemCollapsed(Object sender, RoutedEventArgs e)
        {
            try
            {
                var item = e.OriginalSource as TreeViewItem;
                if (item != null)
                {
                    ItemsPresenter host = null;
                    try
                    {
                        host = item.Template.FindName("itemsPresenter", item) as ItemsPresenter;
                    }
                    catch
                    {
                        // Ignore exception
                    }

                    if (host != null)
                    {
                        var tree = this.ActiveTree();
                        // The host is made visible so the shrink can be seen: height scale 1 to 0
                        // in 50 ms and opacity 1 to 0 in 10 ms, or at once when animations are
                        // off.
                        host.Visibility = Visibility.Visible;
                        var transform = new ScaleTransform(1D, 1D);
                        var animation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(
                            this.useAnimations && tree.UseAnimations ? 50 : 0)));
                        host.LayoutTransform = transform;
                        transform.BeginAnimation(ScaleTransform.ScaleYProperty, animation);

                        var animationFade = new DoubleAnimation(1, 0,
                            new Duration(TimeSpan.FromMilliseconds(tree.UseAnimations ? 10 : 0)));
                        host.BeginAnimation(UIElement.OpacityProperty, animationFade);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region TreeView events

        #region Mouse event handling
        /// <summary>
        /// True from the preview mouse down until the finally block of OnTreeMouseUp;
        /// OnSelectedItemChanged reads it to keep the multi-selection during a click.
        /// </summary>
        private Boolean mouseDownActive;
        /// <summary>
        /// Item under the pointer at the left press. Mouse up only navigates or toggles when the
        /// selected item is still this one, so pressing on one item and releasing over another does
        /// nothing.
        /// </summary>
        private CodeMapItem pressedItem;

        private void OnTreePreviewMouseDown(Object sender, MouseButtonEventArgs e)
        {
            this.mouseDownActive = true;

            try
            {
                // The press position also serves as the reference point for the drag check in the
                // move handler.
                this.dragStartPoint = e.GetPosition(this);
                this.pressedItem = null;

                // Ensures at Right press, menu is not first fired
                if (e.ChangedButton == MouseButton.Left)
                {
                    var frame = (e.OriginalSource as FrameworkElement);
                    if (frame != null)
                    {
                        this.pressedItem = frame.DataContext as CodeMapItem;
                    }

                    // Shift and Ctrl presses are consumed so the tree doesn't change its
                    // selection; OnTreeMouseUp then performs the expand toggle or the multi-select
                    // toggle.
                    if (Keyboard.IsKeyDown(Key.LeftShift) ||
                        Keyboard.IsKeyDown(Key.RightShift))
                    {
                        e.Handled = true;
                        return;
                    }

                    if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                        Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        e.Handled = true;
                        return;
                    }

                    // Presses on the expand arrow are consumed here; the toggle happens on mouse
                    // up.
                    var image = e.OriginalSource as Image;
                    if (image != null &&
                        image.Name.Equals("imageExpandCollapse"))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // A right press with Ctrl held passes to the tree unchanged.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                        Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        return;
                    }

                    // Without a multi-selection the right press selects the item under the pointer
                    // so the menu acts on it; with one, the press is consumed so the
                    // multi-selection survives for the menu.
                    if (this.SelectedItems.Count == 0)
                    {
                        this.TrySelectOnMouseDown(sender, e);
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }                
                else
                {
                    // Any other button, such as the middle one, clears the multi-selection.
                    this.ClearMultiSelection();
                }                
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Expands or collapses multi-select items
        /// </summary>
        private void OnTreeMouseUp(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.dragStartPoint = e.GetPosition(this);

                // Ensures at Right press, menu is not first fired
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Ctrl with left release toggles the item under the pointer in the
                    // multi-selection.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                        Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        var frame = (e.OriginalSource as FrameworkElement);
                        if (frame != null)
                        {
                            this.ToggleMultiSelect(frame.DataContext as CodeMapItem);
                            e.Handled = true;
                        }
                    }
                    else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // Shift with left release toggles a container that was pressed, clears its
                        // selection and reports whether it is now collapsed.
                        if (this.pressedItem != null && (this.pressedItem.IsClassType || this.pressedItem.IsWorkbenchContainer || this.pressedItem.IsRegion || this.pressedItem.IsNamedBookmarksContainer))
                        {
                            this.pressedItem.IsExpanded = !this.pressedItem.IsExpanded;
                            this.pressedItem.IsSelected = false;
                            this.RaiseItemSelectionChanged(this.pressedItem, !this.pressedItem.IsExpanded);
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        // A plain left release drops the multi-selection and selects the clicked
                        // item; navigation or toggling only happens when that item is the one
                        // pressed earlier.
                        var image = e.OriginalSource as Image;
                        if (image == null || !image.Name.Equals("imageExpandCollapse"))
                        {
                            this.ClearMultiSelection();
                            if (this.TrySelectOnMouseDown(sender, e))
                            {
                                var selectedItem = this.ActiveTree().SelectedItem as CodeMapItem;
                                if (selectedItem != null && selectedItem == this.pressedItem)
                                {
                                    e.Handled = true;
                                    var singleClickNav = Settings.Default.CM_SingleClickNavigation;
                                    // Containers toggle on click, except that with single-click
                                    // navigation a click on the description text navigates
                                    // instead. Other items navigate only when single-click
                                    // navigation is on.
                                    if (selectedItem.IsRegion || selectedItem.IsNamedBookmarksContainer || selectedItem.IsWorkbenchContainer)
                                    {
                                        var textblk = e.OriginalSource as TextBlock;
                                        if (textblk != null && textblk.Name.Equals("txtDescription") && singleClickNav)
                                        {
                                            this.RaiseItemStateChanged(selectedItem, true);
                                        }
                                        else
                                        {
                                            selectedItem.IsExpanded = !selectedItem.IsExpanded;
                                            selectedItem.IsSelected = false;
                                            this.RaiseItemSelectionChanged(selectedItem, !selectedItem.IsExpanded);
                                        }
                                    }
                                    else if (singleClickNav)
                                    {
                                        this.RaiseItemStateChanged(selectedItem, true);
                                    }
                                    // Focus goes back to the editor after any handled click on the
                                    // pressed item, whether it navigated or not.
                                    this.editorView.VisualElement.Focus();
                                }
                            }
                        }
                        else if (image != null && image.Name.Equals("imageExpandCollapse"))
                        {
                            // An arrow click toggles expansion, clears the selection from the
                            // toggled item and reports the toggle for container kinds; a null item
                            // context stops before anything changes.
                            e.Handled = true;
                            CodeMapItem theItem = image.DataContext as CodeMapItem;

                            // Don't allow expanded and animate if item is not present (i.e. just being added)
                            if (theItem == null)
                            {
                                return;
                            }

                            var tree = this.ActiveTree();
                            // The tree's animation flag is set from the setting before the toggle
                            // so the expand and collapse handlers read the current value.
                            tree.UseAnimations = this.useAnimations;

                            theItem.IsExpanded = !theItem.IsExpanded;
                            var selectedItem = this.ActiveTree().SelectedItem as CodeMapItem;
                            if (selectedItem != null &&
                                selectedItem == theItem)
                            {
                                selectedItem.IsSelected = false;
                            }

                            if (theItem.IsClassType || theItem.IsImplementedInterface || theItem.IsRegion || theItem.IsNamedBookmarksContainer ||
                                theItem.IsWorkbenchContainer)
                            {
                                this.RaiseItemSelectionChanged(theItem, !theItem.IsExpanded);
                            }
                        }
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // A right release repeats the selection made on press, unless Ctrl is held or
                    // a multi-selection exists.
                    if (!Keyboard.IsKeyDown(Key.LeftCtrl) &&
                        !Keyboard.IsKeyDown(Key.RightCtrl) &&
                        this.SelectedItems.Count == 0)
                    {
                        this.TrySelectOnMouseDown(sender, e);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
                return;
            }
            finally
            {
                // Cleared in finally so every exit path, caught exceptions included, ends the
                // press state.
                this.mouseDownActive = false;
            }            
        }
        #endregion
        #endregion

        #region Mouse Hovering
        private void OnTreeMouseUpNoOp(Object sender, MouseButtonEventArgs e)
        {
            // Intentionally empty method
        }
        #endregion

        #region Website link
        private void OnVisitWebsiteClick(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens a fixed web page through the shell's default handler; a failure is only
                // logged.
                Process.Start("http://www.vendor.example/codesmart-vsnet.php");
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Tree Popup Behavior
        private void OnTreeItemToolTipOpening(Object sender, ToolTipEventArgs e)
        {
            try
            {
                var tvItem = sender as TreeViewItem;
                if (tvItem == null)
                {
                    return;
                }

                var item = tvItem.Header as CodeMapItem;
                if (item == null)
                {
                    return;
                }

                // The item builds its tooltip details first, so the checks below see current
                // values.
                item.BuildToolTip();
                bool hasToolTipDetail3 = false;
                TextBlock tb = null;
                DependencyObject depObj = tvItem;
                if (depObj != null)
                {
                    // Breadth-first search for the first TextBlock inside the item. The name
                    // counts as trimmed when its right edge, measured from this control, passes
                    // the margin width: left 120 plus desired width 200 gives 320, beyond a width
                    // of 300.
                    tb = this.FindDescendant(depObj,
                      x => x.GetType() == typeof(TextBlock)) as TextBlock;

                    if (tb != null)
                    {
                        if (tb.TransformToAncestor(this).Transform(new Point(0, 0)).X + tb.DesiredSize.Width > this.Width)
                        {
                            hasToolTipDetail3 = true;
                        }
                    }
                }

                // When no tooltip detail is reported and the name isn't trimmed, the event is
                // handled so no tooltip opens.
                if (!item.HasToolTipDetail1 &&
                    !item.HasToolTipDetail1 &&
                    !hasToolTipDetail3)
                {
                    e.Handled = true;
                    return;
                }

                // A tooltip is shown when tooltips are on in general, or for a trimmed name when
                // the always-show-for-trimmed option is on.
                if ((this.options.ShowTooltips() || (hasToolTipDetail3 && this.options.AlwaysShowTooltipsForTrimmedNames())))
                {
                    var tip = ToolTipService.GetToolTip(sender as FrameworkElement) as ToolTip;
                    // The delay timer is rebuilt when it is missing or when the millisecond part
                    // of its interval differs from the configured delay.
                    if (this.tooltipTimer == null || this.tooltipTimer.Interval.Milliseconds != this.options.ToolTipDelay())
                    {
                        // On first creation the tooltip is made transparent, so it opens invisible
                        // and appears only when the timer sets its opacity to 1.
                        if (this.tooltipTimer == null &&
                            tip != null)
                        {
                            tip.OverridesDefaultStyle = true;
                            tip.Opacity = 0D;
                        }

                        if (this.tooltipTimer != null && this.tooltipTimer.IsEnabled)
                        {
                            this.tooltipTimer.Stop();
                        }
                        this.tooltipTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, this.options.ToolTipDelay()), DispatcherPriority.Normal,
                            this.OnToolTipDelayElapsed, Dispatcher.CurrentDispatcher);
                    }

                    if (tip != null)
                    {
                        // The timer's Tag carries the tooltip to the tick handler; a newer opening
                        // replaces it and restarts the delay.
                        this.tooltipTimer.Tag = tip;
                        TextHelpers.RestartTimer(this.tooltipTimer);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        /// <summary>
        /// Yields only the direct visual children of parent, one level deep.
        /// </summary>
        private IEnumerable<DependencyObject> EnumerateDescendants(DependencyObject parent)
        {
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                yield return VisualTreeHelper.GetChild(parent, i);
            }
        }

        /// <summary>
        /// Searches one level at a time: each round maps the previous level to all its children.
        /// The level is a lazy query evaluated again by Any and by foreach, so deeper levels repeat
        /// the walk above them. Returns null when nothing matches.
        /// </summary>
        private DependencyObject FindDescendant(DependencyObject top, Predicate<DependencyObject> match)
        {
            for (var level = this.EnumerateDescendants(top);
                level.Any();
                level = level.SelectMany(child => this.EnumerateDescendants(child)))
            {
                foreach (var d in level)
                {
                    if (match(d))
                    {
                        return d;
                    }
                }
            }

            return null;
        }

        private void OnTreeItemToolTipClosing(Object sender, ToolTipEventArgs e)
        {
            try
            {
                // Stops a pending delay and makes the tooltip transparent again so its next
                // opening starts hidden.
                if (this.tooltipTimer != null &&
                    this.tooltipTimer.IsEnabled)
                {
                    this.tooltipTimer.Stop();
                }

                var frame = sender as FrameworkElement;
                if (frame != null)
                {
                    var tip = ToolTipService.GetToolTip(frame) as ToolTip;
                    if (tip != null)
                    {
                        tip.OverridesDefaultStyle = true;
                        tip.Opacity = 0D;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        private void OnToolTipDelayElapsed(Object sender, EventArgs e)
        {
            try
            {
                if (this.tooltipTimer != null &&
                    this.tooltipTimer.IsEnabled)
                {
                    this.tooltipTimer.Stop();
                }

                if (this.tooltipTimer != null)
                {
                    // Makes the stored tooltip visible once the delay has passed.
                    var tip = this.tooltipTimer.Tag as ToolTip;
                    if (tip != null)
                    {
                        tip.OverridesDefaultStyle = true;
                        tip.Opacity = 1D;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Editor bar handling

        #region Editor bar mouse down events
        /// <summary>
        /// Raised by the bottom-bar view buttons with the mode the listener should switch the
        /// margin to.
        /// </summary>
        internal event EventHandler<ViewModeChangedEventArgs> ViewModeChanged;

        internal void RaiseViewModeChanged(MiniViewMode mode)
        {
            var handler = this.ViewModeChanged;
            if (handler != null)
            {
                handler(this, new ViewModeChangedEventArgs(mode));
            }
        }

        private void OnViewSelectorMouseUp(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only releases that land on a FileTabButton itself count; clicks on its inner
                // parts report another source and are ignored.
                var label = e.OriginalSource as FileTabButton;
                if (label == null)
                {
                    return;
                }
                // The normal view button is treated as active until another view button has been
                // picked.
                if (this.activeSelector == null)
                {
                    this.activeSelector = this.NormalViewSelector;
                }

                // View buttons are exclusive, so the clicked one becomes active; the mail,
                // refresh, collapse and pin buttons are actions and leave the active view as it
                // is.
                if (label.Name != "MailSelector" &&
                    label.Name != "RefreshSelector" &&
                    label.Name != "CollapseSelector" &&
                    label.Name != "PinSelector")
                {
                    this.activeSelector.IsActive = false;
                    label.IsActive = true;
                    this.activeSelector = label;
                }

                switch (label.Name)
                {
                    case "NormalViewSelector":
                        this.RaiseViewModeChanged(MiniViewMode.Normal);
                        break;
                    case "MiniViewSelector":
                        // Each filtered view sets its own explanation for the message area before
                        // the mode change is raised.
                        this.MiniViewMessage.Text = "Welcome to the Mini View! You can build a custom CodeMAP subset here, "
                            + "which can be extremely useful for large code files.\n\n"
                            + "Currently, the Mini View is empty. While in Normal View, choose \'Add To Mini View\' from the "
                            + "popup menu in order to add items here.";
                        this.RaiseViewModeChanged(MiniViewMode.UserDefined);
                        break;
                    case "HistoryViewSelector":
                        this.MiniViewMessage.Text = "Only items in local history will be displayed here.\n\n"
                            + "Think of it as a quick-access place to recently used items in this code file.";
                        this.RaiseViewModeChanged(MiniViewMode.History);
                        break;
                    case "LabeledViewSelector":
                        this.MiniViewMessage.Text = "Only items with colored labels applied to them will be displayed here.\n\n"
                            + "Think of this as a quick access place to highlighted items in this code file.";
                        this.RaiseViewModeChanged(MiniViewMode.Labeled);
                        break;
                    case "MailSelector":
                        try
                        {
                            // Opens a feedback message in the default mail client; when none is
                            // set up, Process.Start throws and a dialog says so.
                            Process.Start("mailto:support@vendor.example?subject=CodeMAP - Feedback&body=Do you have suggestions or maybe you have found a bug? Please use this message to detail it - we will be glad to hear from you!");
                        }
                        catch
                        {
                            MessageBox.Show("Could not initialize e-mail message. Maybe there is no e-mail client configured on this machine.",
                                "CodeMAP", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    case "RefreshSelector":
                        this.RaiseCommandRequested(PopupCommand.Refresh, null);
                        break;
                    case "CollapseSelector":
                        // Alternates: the first click collapses all regions and the next expands
                        // them; the icon and tooltip then show what the next click will do.
                        this.RaiseCommandRequested(this.regionsCollapsed ? PopupCommand.ExpandAllRegions : PopupCommand.CollapseAllRegions, null);
                        this.regionsCollapsed = !this.regionsCollapsed;
                        this.CollapseSelector.SetFileName(!this.regionsCollapsed ? "ios_collapse" : "ios_expand");
                        this.CollapseSelector.ToolTip = (this.regionsCollapsed ? "Expand" : "Collapse") + " all regions";
                        break;
                    case "PinSelector":
                        // When the button's non-active image is the unpinned icon, auto-hide is
                        // switched off, otherwise on; UpdatePinState shows the unpinned icon while
                        // auto-hide is on, so each click inverts the setting before it is saved.
                        Settings.Default.CM_AutoHideMode = !label.NonActiveFileName.StartsWith("ios_unpinned");
                        Settings.Default.Save();
                        this.RaiseCommandRequested(PopupCommand.DisplayAutoHideModeOptions, null);
                        break;
                    default:
                        // Any other button name hides the message area and returns to the normal
                        // view.
                        this.MiniViewMessage.Visibility = Visibility.Collapsed;
                        this.RaiseViewModeChanged(MiniViewMode.Normal);
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        public void UpdatePinState()
        {
            // Auto-hide mode shows the unpinned icon and offers docked mode; docked mode shows the
            // pinned icon and offers auto-hide.
            var unpinned = Settings.Default.CM_AutoHideMode;
            this.PinSelector.SetFileName(unpinned ? "ios_unpinned" : "ios_pinned");
            this.PinSelector.ToolTip = "Switch to " + (unpinned ? "docked" : "autohide") + " mode";
        }
        #endregion
        #endregion

        #region Message hiding on mouse move
        private void OnMarginPreviewMouseMove(Object sender, MouseEventArgs e)
        {
            try
            {
                // Any pointer move over the margin hides a status message at once; fade animations
                // already running still complete.
                this.MessageBorder.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }
        #endregion

        #region Filter always visible setting triggered
        private void OnFilterAlwaysVisibleClick(Object sender, RoutedEventArgs e)
        {
            // Stores the menu check immediately. Filter hiding reads the setting each time, so it
            // applies at once, while forcing the filter on only happens in the next ApplyOptions.
            Settings.Default.CM_FilterAlwaysVisible = this.FilterAlwaysVisibleItem.IsChecked;
            Settings.Default.Save();
        }
        #endregion

        #region Left side caption
        private void OnToolTipNoOp(Object sender, ToolTipEventArgs e)
        {
            // None implemented at this time
        }

        private void OnImageMouseEnter(Object sender, MouseEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                // Icons brighten to full opacity while hovered and drop back to 0.75 when the
                // pointer leaves.
                image.Opacity = 1D;
            }
        }

        private void OnImageMouseLeave(Object sender, MouseEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                image.Opacity = 0.75;
            }
        }
        #endregion

        #region Event arguments and helper types
        /// <summary>
        /// Carries the view mode picked from the bottom bar to the ViewModeChanged listener.
        /// </summary>
        internal sealed class ViewModeChangedEventArgs : EventArgs
        {
            private MiniViewMode viewMode;

            public ViewModeChangedEventArgs(MiniViewMode mode)
            {
                this.SetViewMode(mode);
            }

            public MiniViewMode GetViewMode()
            {
                return this.viewMode;
            }

            public void SetViewMode(MiniViewMode mode)
            {
                this.viewMode = mode;
            }
        }

        private sealed partial class RenderClosure
        {
            /// <summary>
            /// Values captured by QueueRender for the deferred Render call on the dispatcher.
            /// </summary>
            public CodeContextKind Snapshot;
            public Int32 Width;
            public CodeMapMargin Owner;
        }

        /// <summary>
        /// The flag is true when the toggled item is now collapsed; the tree is the one active at
        /// raise time.
        /// </summary>
        internal sealed class ItemSelectionChangedEventArgs : EventArgs
        {
            private CodeMapItem item;
            private TreeView tree;
            private Boolean flag;

            public ItemSelectionChangedEventArgs(CodeMapItem item, TreeView tree, Boolean flag)
            {
                this.SetItem(item);
                this.SetTree(tree);
                this.SetFlag(flag);
            }

            public CodeMapItem GetItem()
            {
                return this.item;
            }

            public void SetItem(CodeMapItem value)
            {
                this.item = value;
            }

            public TreeView GetTree()
            {
                return this.tree;
            }

            public void SetTree(TreeView value)
            {
                this.tree = value;
            }

            public Boolean GetFlag()
            {
                return this.flag;
            }

            public void SetFlag(Boolean value)
            {
                this.flag = value;
            }
        }

        /// <summary>
        /// The item is null for commands that act on the whole document.
        /// </summary>
        internal sealed class CommandRequestedEventArgs : EventArgs
        {
            private PopupCommand command;
            private CodeMapItem item;

            public CommandRequestedEventArgs(PopupCommand command, CodeMapItem item)
            {
                this.SetCommand(command);
                this.SetItem(item);
            }

            public PopupCommand GetCommand()
            {
                return this.command;
            }

            public void SetCommand(PopupCommand value)
            {
                this.command = value;
            }

            public CodeMapItem GetItem()
            {
                return this.item;
            }

            public void SetItem(CodeMapItem value)
            {
                this.item = value;
            }
        }

        /// <summary>
        /// Drag data wrapper. The drop handlers test for its type with GetDataPresent and read
        /// TreeItem.Header to find the dragged item.
        /// </summary>
        internal sealed class DragPayload
        {
            public TreeViewItem TreeItem;

            public DragPayload(TreeViewItem treeItem)
            {
                this.TreeItem = treeItem;
            }
        }

        internal sealed class ItemStateChangedEventArgs : EventArgs
        {
            private CodeMapItem item;
            private Boolean flag;

            public ItemStateChangedEventArgs(CodeMapItem item, Boolean flag)
            {
                this.SetItem(item);
                this.SetFlag(flag);
            }

            public CodeMapItem GetItem()
            {
                return this.item;
            }

            public void SetItem(CodeMapItem value)
            {
                this.item = value;
            }

            public Boolean GetFlag()
            {
                return this.flag;
            }

            public void SetFlag(Boolean value)
            {
                this.flag = value;
            }
        }

        internal sealed partial class ItemMovedEventArgs : EventArgs
        {
            /// <summary>
            /// insertBefore is true when the item was dropped on the upper half of toItem.
            /// </summary>
            private CodeMapItem fromItem;
            private CodeMapItem toItem;
            private Boolean insertBefore;

            public ItemMovedEventArgs(CodeMapItem fromItem, CodeMapItem toItem, Boolean insertBefore)
            {
                this.SetFromItem(fromItem);
                this.SetToItem(toItem);
                this.SetInsertBefore(insertBefore);
            }
        }

        internal sealed class ItemSelectedEventArgs : EventArgs
        {
            private CodeMapItem item;

            public ItemSelectedEventArgs(CodeMapItem item)
            {
                this.SetItem(item);
            }

            public CodeMapItem GetItem()
            {
                return this.item;
            }

            public void SetItem(CodeMapItem value)
            {
                this.item = value;
            }
        }

        internal sealed partial class FilterChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The filter box text; empty means the filter was cleared.
            /// </summary>
            private String text;

            public FilterChangedEventArgs(String text)
            {
                this.SetText(text);
            }
        }

        /// <summary>
        /// The width is 0 for every splitter action except Resize.
        /// </summary>
        internal sealed class WidthChangedEventArgs : EventArgs
        {
            private Int32 width;
            private SplitterAction action;

            public WidthChangedEventArgs(Int32 width, SplitterAction action)
            {
                this.SetWidth(width);
                this.SetAction(action);
            }

            public Int32 GetWidth()
            {
                return this.width;
            }

            public void SetWidth(Int32 value)
            {
                this.width = value;
            }

            public SplitterAction GetAction()
            {
                return this.action;
            }

            public void SetAction(SplitterAction value)
            {
                this.action = value;
            }
        }
        #endregion
    }
}
