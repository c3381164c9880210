#region Using Directives

using System;

using Microsoft.VisualStudio.Text.Editor;

#endregion

internal partial class GlobalHistoryMarginProviderBase
{
  #region Methods.

  /// <summary>
  /// The history bar goes with the code map: the same views qualify.
  /// </summary>
  protected bool IsValidHost(IWpfTextViewHost viewHost)
  {
    try
    {
      CodeContextKind language;
      return CodeMapMarginProviderBase.IsCodeMapView(viewHost, out language);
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
