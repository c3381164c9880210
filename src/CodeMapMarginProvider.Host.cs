#region Using Directives

using System;

using Microsoft.VisualStudio.Text.Editor;

#endregion

internal partial class CodeMapMarginProvider
{
  #region Methods.

  /// <summary>
  /// The history bar goes with the code map: only C# or VB views for which the code map is enabled,
  /// whose file is not excluded (CM_Exclusions; AssemblyInfo files always are) and whose document
  /// has no more lines than CM_MaxLineCountForLoading (0 means no limit).
  /// </summary>
  protected bool IsValidHost(IWpfTextViewHost viewHost)
  {
    try
    {
      SyvoRix.CodeSMART.Features.CodeMap.Settings settings = SyvoRix.CodeSMART.Features.CodeMap.Settings.Default;
      string contentType = viewHost.TextView.TextBuffer.ContentType.TypeName;
      bool enabled = string.Equals(contentType, "CSharp", StringComparison.OrdinalIgnoreCase) ? settings.CM_EnabledInCS
        : string.Equals(contentType, "Basic", StringComparison.OrdinalIgnoreCase) && settings.CM_EnabledInVB;
      if (!enabled)
      {
        return false;
      }

      if (FileNameFilter.IsFileExcluded(viewHost, settings.CM_Exclusions))
      {
        return false;
      }

      return settings.CM_MaxLineCountForLoading <= 0 || viewHost.TextView.TextSnapshot.LineCount <= settings.CM_MaxLineCountForLoading;
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return false;
    }
  }

  #endregion

  #region Nested Types.

  private sealed partial class MarginFactoryContext
  {
    /// <summary>
    /// Every history bar shows the provider's one list, so all views share the same history.
    /// </summary>
    public GlobalHistoryMargin CreateMarginInstance()
    {
      return new GlobalHistoryMargin(this.viewHost, this.owner.historyItems);
    }
  }

  #endregion
}
