/*
 * A scroll map of kind StringsReview for a text view, passing 1 to the base constructor.
 */
#region Imports...

using SyvoRix.CodeSMART.Features.ScrollMap.UI;
using Microsoft.VisualStudio.Text.Editor;

#endregion

internal sealed class StringsReviewScrollMap : ScrollMapBase
{
    #region Constructors/Destructors...

    public StringsReviewScrollMap(ITextView textView)
      : base(textView, 1, ScrollMapKind.StringsReview)
    {
    }

    #endregion
}
