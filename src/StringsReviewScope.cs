/// <summary>
/// Where a Strings Review runs, in the order of the dialog's saved scope codes (StrRev_LastScope
/// 0 to 3): the code element at the caret, the active document, its project, the solution.
/// </summary>
internal enum StringsReviewScope
{
  SelectionOnly = 0,
  DocumentOnly = 1,
  ProjectOnly = 2,
  SolutionWide = 3
}
