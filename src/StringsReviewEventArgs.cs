using System;

/// <summary>
/// Raised when the Strings Review dialog asks for a review; the scope travels through the saved
/// setting StrRev_LastScope.
/// </summary>
internal sealed class StringsReviewEventArgs : EventArgs
{
  public StringsReviewEventArgs()
  {
  }
}
