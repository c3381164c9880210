/*
 * Holds the code map's display and behaviour options as fields, some public and some private
 * behind paired same-named getter and setter methods. The field initializers are the defaults
 * until LoadSettings runs. LoadSettings copies each value from Settings.Default, derives the scale
 * factors fontScale, typeTitleWidth and interfaceImplTitleWidth from percentage settings, and
 * rebuilds the per-kind visibility array. When a margin is passed, it also pushes theme, sorting,
 * font, zoom and emphasis-colour values into the margin's resource dictionary, so a null margin
 * refreshes only the fields here.
 */
using SyvoRix.CodeSMART.Features.CodeMap;
using App.CodeMap;

internal sealed class CodeMapSettings
{
    /// <summary>
    /// LoadSettings never reads this from settings; its current value becomes the margin's "scale"
    /// resource when CM_SyncZoom is on.
    /// </summary>
    public double zoomScale = 1.0;
    private bool trackActiveItem;
    public bool diezRegions = true;
    private bool autoHideMode;
    public bool showRegions = true;
    public bool showParameters = true;
    public bool showRetType = true;
    public bool showInterfaces = true;
    private bool showDocComments;
    public bool syncEnabled = true;
    public double typeTitleWidth = 1.0;
    public double interfaceImplTitleWidth = 1.0;
    private int dimmingLevel;
    private bool showApiDeclares;
    private bool useContainerImages;
    public int darkTheme;
    public DockSide side;
    private bool tagCloudStyleHistory;
    private int tagCloudStyleHistoryMinItemCount;
    private int fontSize;
    private bool useChildScaling;
    /// <summary>
    /// This default holds until LoadSettings replaces it with CM_Theme.
    /// </summary>
    public int theme = 5;
    public bool useNonDimmedImageForPublicMembers = true;
    private bool useCondensedFont;
    public double fontScale = 1.0;
    public bool showSupertypeName = true;
    public bool showImplementedInterfaceNames = true;
    public bool groupByItemScope = true;
    public bool groupByItemKind = true;
    public bool placeRegionsAtTop = true;
    public bool placeClassesAtTop = true;
    public bool sortingIgnoreCase;
    public bool itemStandardFontSemiBold;
    public SortMethod sortOrder;
    public bool useAnimations = true;
    public bool workbenchVisible = true;
    public int maxLocalHistoryItems = 10;
    public bool miniViewEnabled = true;
    public bool trackCurrentViewport;
    public bool fullRefreshAtSave;
    private int historyHighlightKind;
    public bool inAutoHideModeShowOnlyOnLabelHover;
    public bool useAllTimeUsageData = true;
    /// <summary>
    /// Null until LoadSettings allocates it with one slot per CodeMapItemKind name.
    /// </summary>
    private bool[] showItemKinds;
    private bool showTooltips;
    private bool alwaysShowTooltipsForTrimmedNames;
    private int toolTipDelay;
    private bool breadcrumbsHoverHighlighting;
    private bool inheritThemeFromEditor;

    #region Properties & indexers

    /// <summary>
    /// Private fields are exposed through a getter and a setter that share one name and differ only
    /// by the parameter, rather than through properties.
    /// </summary>
    public bool TrackActiveItem()
    {
        return trackActiveItem;
    }

    public void TrackActiveItem(bool value)
    {
        this.trackActiveItem = value;
    }

    public bool AutoHideMode()
    {
        return autoHideMode;
    }

    public void AutoHideMode(bool value)
    {
        this.autoHideMode = value;
    }

    public bool ShowDocComments()
    {
        return showDocComments;
    }

    public void ShowDocComments(bool value)
    {
        this.showDocComments = value;
    }

    public int DimmingLevel()
    {
        return dimmingLevel;
    }

    public void DimmingLevel(int value)
    {
        this.dimmingLevel = value;
    }

    public bool ShowApiDeclares()
    {
        return showApiDeclares;
    }

    public void ShowApiDeclares(bool value)
    {
        this.showApiDeclares = value;
    }

    public bool UseContainerImages()
    {
        return useContainerImages;
    }

    public void UseContainerImages(bool value)
    {
        this.useContainerImages = value;
    }

    public bool TagCloudStyleHistory()
    {
        return tagCloudStyleHistory;
    }

    public void TagCloudStyleHistory(bool value)
    {
        this.tagCloudStyleHistory = value;
    }

    public int TagCloudStyleHistoryMinItemCount()
    {
        return tagCloudStyleHistoryMinItemCount;
    }

    public void TagCloudStyleHistoryMinItemCount(int value)
    {
        this.tagCloudStyleHistoryMinItemCount = value;
    }

    /// <summary>
    /// Unlike most of its neighbours this is a real property; LoadSettings assigns it from
    /// CM_FontSize.
    /// </summary>
    public int FontSize
    {
        get { return fontSize; }
        set { fontSize = value; }
    }

    public bool UseChildScaling()
    {
        return useChildScaling;
    }

    public void UseChildScaling(bool value)
    {
        this.useChildScaling = value;
    }

    public bool UseCondensedFont()
    {
        return useCondensedFont;
    }

    public void UseCondensedFont(bool value)
    {
        this.useCondensedFont = value;
    }

    public int HistoryHighlightKind
    {
        get { return historyHighlightKind; }
        set { historyHighlightKind = value; }
    }

    /// <summary>
    /// Returns the array itself, not a copy, so writes through the result change this object's
    /// state, which LoadSettings relies on when filling the slots.
    /// </summary>
    public bool[] ShowItemKinds()
    {
        return showItemKinds;
    }

    public void ShowItemKinds(bool[] value)
    {
        this.showItemKinds = value;
    }

    public bool ShowTooltips()
    {
        return showTooltips;
    }

    public void ShowTooltips(bool value)
    {
        this.showTooltips = value;
    }

    public bool AlwaysShowTooltipsForTrimmedNames()
    {
        return alwaysShowTooltipsForTrimmedNames;
    }

    public void AlwaysShowTooltipsForTrimmedNames(bool value)
    {
        this.alwaysShowTooltipsForTrimmedNames = value;
    }

    public int ToolTipDelay()
    {
        return toolTipDelay;
    }

    public void ToolTipDelay(int value)
    {
        this.toolTipDelay = value;
    }

    public bool BreadcrumbsHoverHighlighting()
    {
        return breadcrumbsHoverHighlighting;
    }

    public void BreadcrumbsHoverHighlighting(bool value)
    {
        this.breadcrumbsHoverHighlighting = value;
    }

    public bool InheritThemeFromEditor()
    {
        return inheritThemeFromEditor;
    }

    public void InheritThemeFromEditor(bool value)
    {
        this.inheritThemeFromEditor = value;
    }

    #endregion

    #region Methods

    public void LoadSettings(App.CodeMap.CodeMapMargin margin)
    {
        #region User settings

        // Each value overwrites the field default and is taken as stored.
        AutoHideMode(Settings.Default.CM_AutoHideMode);
        inAutoHideModeShowOnlyOnLabelHover = Settings.Default.CM_InAutoHideModeShowOnlyOnLabelHover;

        // The stored integer is cast directly, so a number with no matching DockSide member still
        // casts without error.
        side = (DockSide)
            Settings.Default.CM_Side;

        theme = Settings.Default.CM_Theme;

        // This field is computed from ThemeHelper and stored as 1 for dark, 0 otherwise, unlike
        // the margin's dark flag set further down from CM_Background.
        darkTheme = ThemeHelper.IsDarkTheme()
            ? 1
            : 0;

        useAnimations = Settings.Default.CM_UseAnimations;
        workbenchVisible = Settings.Default.CM_WorkbenchVisible;

        maxLocalHistoryItems = Settings.Default.CM_MaxLocalHistoryItems;
        miniViewEnabled = Settings.Default.CM_MiniViewEnabled;

        TrackActiveItem(Settings.Default.CM_TrackActiveItem);

        diezRegions = Settings.Default.CM_DiezRegions;
        showRegions = Settings.Default.CM_ShowRegions;
        showInterfaces = Settings.Default.CM_ShowInterfaces;
        showParameters = Settings.Default.CM_ShowParameters;
        showRetType = Settings.Default.CM_ShowRetType;
        ShowDocComments(Settings.Default.CM_ShowDocComments);

        BreadcrumbsHoverHighlighting(Settings.Default.CM_BreadcrumbsHoverHighlighting);
        InheritThemeFromEditor(Settings.Default.CM_InheritThemeFromEditor);

        syncEnabled = Settings.Default.CM_SyncEnabled;

        // DimmingLevel is read from the setting named CM_ShowVarsConstsAndEnumItems.
        DimmingLevel(Settings.Default.CM_ShowVarsConstsAndEnumItems);
        ShowApiDeclares(Settings.Default.CM_ShowApiDeclares);
        UseContainerImages(Settings.Default.CM_UseContainerImages);

        UseChildScaling(Settings.Default.CM_UseChildScaling);
        useNonDimmedImageForPublicMembers = Settings.Default.CM_UseNonDimmedImageForPublicMembers;

        showSupertypeName = Settings.Default.CM_ShowSupertypeName;
        showImplementedInterfaceNames = Settings.Default.CM_ShowImplementedInterfaceNames;

        UseCondensedFont(Settings.Default.CM_UseCondensedFont);

        // This must follow UseCondensedFont above, since it reads that flag. The percentage is
        // converted to double before dividing so fractions survive. With condensing on and
        // CM_CondenseFontBy at 10, fontScale is 1.0 - 0.10 = 0.9; with it off, fontScale is 1.0.
        fontScale = 1.0 - (UseCondensedFont()
            ? System.Convert.ToDouble(Settings.Default.CM_CondenseFontBy) / 100
            : 0);

        groupByItemKind = Settings.Default.CM_GroupByItemKind;
        groupByItemScope = Settings.Default.CM_GroupByItemScope;
        placeRegionsAtTop = Settings.Default.CM_PlaceRegionsAtTop;
        placeClassesAtTop = Settings.Default.CM_PlaceClassesAtTop;

        sortingIgnoreCase = Settings.Default.CM_SortingIgnoreCase;

        // Stored as a number; only exactly 1 counts as semibold, and any other value gives false.
        itemStandardFontSemiBold = Settings.Default.CM_ItemStandardFontSemiBold == 1;

        // Cast directly like the dock side, without range checks.
        sortOrder = (SortMethod)
            Settings.Default.CM_Sort;

        trackCurrentViewport = Settings.Default.CM_TrackCurrentViewport;
        TagCloudStyleHistory(Settings.Default.CM_TagCloudStyleHistory);

        TagCloudStyleHistoryMinItemCount(Settings.Default.CM_TagCloudStyleHistoryMinItemCount);
        FontSize = Settings.Default.CM_FontSize;

        // Widening factor for type titles: with the option on and CM_TypeTitlesWidenBy at 5,
        // typeTitleWidth is 1.0 + 0.05 = 1.05; with it off the factor stays 1.0.
        typeTitleWidth = 1.0 + (Settings.Default.CM_UseSlightlyWiderFontsForTypes
            ? System.Convert.ToDouble(Settings.Default.CM_TypeTitlesWidenBy) / 100
            : 0);

        // Interface implementation titles use the same scheme, with their own switch and
        // percentage.
        interfaceImplTitleWidth = 1.0 + (Settings.Default.CM_UseSlightlyWiderFontsForInterfaceImpl
            ? System.Convert.ToDouble(Settings.Default.CM_InterfaceImplTitlesWidenBy) / 100
            : 0);

        // With a null margin only this object's fields change. The updates below need a margin
        // whose Resources hold a DisplayOptions under "settingsService" and a ThemedIconSet under
        // "menuImageSourceServer", or these statements throw.
        if (margin != null)
        {
            // This runs before the resource updates below. Those set the dark flag of both the
            // DisplayOptions and the icon set from CM_Background == 1 in one chained assignment.
            // They also map CM_BoldRegions to "Bold" or "Normal" and format each emphasis colour
            // as lowercase two-digit hex, so R 255, G 128, B 0 gives "#ff8000".
            margin.UpdateSplitterGray(false);

            ((DisplayOptions)margin.Resources["settingsService"]).IsDarkTheme =
                ((ThemedIconSet)
                margin.Resources["menuImageSourceServer"]).IsDark =
                (Settings.Default.CM_Background == 1);

            ((DisplayOptions)margin.Resources["settingsService"]).SortingIgnoreCase = Settings.Default.CM_SortingIgnoreCase;
            ((DisplayOptions)margin.Resources["settingsService"]).ItemStandardFontSemiBold = Settings.Default.CM_ItemStandardFontSemiBold == 1;

            ((DisplayOptions)margin.Resources["settingsService"]).RegionsFontWeight = Settings.Default.CM_BoldRegions
                ? "Bold"
                : "Normal";

            // The margin shares this object's zoomScale only when CM_SyncZoom is on; otherwise its
            // "scale" resource is pinned at 1.0.
            margin.Resources["scale"] = Settings.Default.CM_SyncZoom
                ? zoomScale
                : 1.0;

            ((DisplayOptions)margin.Resources["settingsService"]).EmphasisLightThemeForeColor =
                string.Format(
                    "#{0:x2}{1:x2}{2:x2}",
                    Settings.Default.CM_EmphasisLightThemeColorR,
                    Settings.Default.CM_EmphasisLightThemeColorG,
                    Settings.Default.CM_EmphasisLightThemeColorB);

            ((DisplayOptions)margin.Resources["settingsService"]).EmphasisDarkThemeForeColor =
                string.Format(
                    "#{0:x2}{1:x2}{2:x2}",
                    Settings.Default.CM_EmphasisDarkThemeColorR,
                    Settings.Default.CM_EmphasisDarkThemeColorG,
                    Settings.Default.CM_EmphasisDarkThemeColorB);
        }

        #endregion

        #region Settings vars

        // These three are read whether or not a margin was given.
        fullRefreshAtSave = Settings.Default.CM_FullRefreshAtSave;
        HistoryHighlightKind = Settings.Default.CM_HistoryHighlightKind;
        useAllTimeUsageData = Settings.Default.CM_UseAllTimeUsageData;

        #endregion

        #region Item kinds

        // A new array replaces any earlier one, sized by the number of CodeMapItemKind names.
        // Every slot starts false and only the slots assigned below change, and the enum needs at
        // least twelve names or the writes throw IndexOutOfRangeException.
        ShowItemKinds(new bool[System.Enum.GetNames(typeof(CodeMapItemKind)).Length]);
        // Slot 11 is always on and has no setting; slots 0 to 10 each come from their own
        // CM_ShowItemKind setting.
        ShowItemKinds()[11] = true;
        ShowItemKinds()[0] = Settings.Default.CM_ShowItemKind_Constant;
        ShowItemKinds()[1] = Settings.Default.CM_ShowItemKind_Constructor;
        ShowItemKinds()[2] = Settings.Default.CM_ShowItemKind_EnumItem;
        ShowItemKinds()[3] = Settings.Default.CM_ShowItemKind_Event;
        ShowItemKinds()[4] = Settings.Default.CM_ShowItemKind_Method;
        ShowItemKinds()[5] = Settings.Default.CM_ShowItemKind_MethodEventHandler;
        ShowItemKinds()[6] = Settings.Default.CM_ShowItemKind_MethodOverride;
        ShowItemKinds()[7] = Settings.Default.CM_ShowItemKind_Operator;
        ShowItemKinds()[8] = Settings.Default.CM_ShowItemKind_Property;
        ShowItemKinds()[9] = Settings.Default.CM_ShowItemKind_PropertyOverride;
        ShowItemKinds()[10] = Settings.Default.CM_ShowItemKind_Variable;

        #endregion

        #region Tooltips

        // Tooltip options are plain copies, and the delay value is stored without conversion.
        ShowTooltips(Settings.Default.CM_ShowTooltips);
        ToolTipDelay(Settings.Default.CM_ToolTipDelay);
        AlwaysShowTooltipsForTrimmedNames(Settings.Default.CM_AlwaysShowTooltipsForTrimmedNames);

        #endregion
    }

    #endregion
}
