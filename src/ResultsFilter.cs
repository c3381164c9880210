/// <summary>
/// Strings Review options for a run: the scope saved by the dialog and whether the literals found
/// are highlighted in the editor (command 13063).
/// </summary>
internal sealed class ResultsFilter
{
  private bool _enabled;

  public ResultsFilter()
  {
    _enabled = true;
  }

  /// <summary>
  /// The scope last chosen in the dialog; a saved code outside 0 to 3 means the solution.
  /// </summary>
  internal StringsReviewScope GetScope()
  {
    return ToScope(SyvoRix.CodeSMART.Features.StringsReview.Settings.Default.StrRev_LastScope);
  }

  internal static StringsReviewScope ToScope(int savedScope)
  {
    if (savedScope < (int)StringsReviewScope.SelectionOnly || savedScope > (int)StringsReviewScope.SolutionWide)
    {
      return StringsReviewScope.SolutionWide;
    }
    return (StringsReviewScope)savedScope;
  }

  internal bool IsEnabled()
  {
    return _enabled;
  }

  internal void SetEnabled(bool value)
  {
    _enabled = value;
  }
}
