/// <summary>
/// A command the code map pane asks its controller to carry out, from the context menu, the colour
/// label buttons or the pane's toolbar.
/// </summary>
internal enum PopupCommand
{
    GoToDefinition,
    GoToEnd,
    SelectInCode,
    Rename,
    Cut,
    Copy,
    Delete,
    FlagRed,
    FlagGreen,
    FlagYellow,
    FlagBlue,
    FlagPurple,
    FlagGray,
    FlagClear,
    ClearColorLabelsInDocument,
    AddToUserDefinedMiniView,
    RemoveFromUserDefinedMiniView,
    RemoveAllFromUserDefinedMiniView,
    AddToGlobalSolutionShortcuts,
    RemoveFromGlobalSolutionShortcuts,
    SortAsInCode,
    SortByName,
    SortMoreOptions,
    Refresh,
    ExpandAll,
    CollapseAll,
    ExpandAllRegions,
    CollapseAllRegions,
    ClearHistory,
    ClearAllTimeUsageData,
    ResetItemUsageCount,
    DisplayAutoHideModeOptions
}
