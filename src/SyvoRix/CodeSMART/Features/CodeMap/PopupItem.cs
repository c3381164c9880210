/*
 * Commands of a code map popup menu. Values are numbered 1 to 24 with no gaps, so a default
 * PopupItem of zero matches no command. New entries should take 25 onward so that existing values
 * keep their numbers.
 */
namespace SyvoRix.CodeSMART.Features.CodeMap
{
    internal enum PopupItem
    {
        GoToDefinition = 1,
        GoToEnd = 2,
        SelectInCode = 3,
        Cut = 4,
        Copy = 5,
        CopyName = 6,
        Delete = 7,
        ColorLabel = 8,
        ClearColorLabelsInDocument = 9,
        AddToUserDefinedMiniView = 10,
        RemoveFromUserDefinedMiniView = 11,
        AddToGlobalSolutionShortcuts = 12,
        RemoveFromGlobalSolutionShortcuts = 13,
        Sort = 14,
        Refresh = 15,
        ExpandAllRegions = 16,
        ExpandEverything = 17,
        CollapseAllRegions = 18,
        CollapseEverything = 19,
        ClearLocalHistory = 20,
        Rename = 21,
        RemoveAllFromUserDefinedMiniView = 22,
        ClearAllTimeUsageData = 23,
        ResetItemUsageCount = 24,
    }
}
