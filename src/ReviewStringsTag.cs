/*
 * A text marker tag whose marker type is fixed to the name CS14StringsReview; it holds no state.
 */
#region sealed class ReviewStringsTag : Microsoft.VisualStudio.Text.Tagging.TextMarkerTag
internal sealed class ReviewStringsTag : Microsoft.VisualStudio.Text.Tagging.TextMarkerTag
{
    ///////////////////////////////////////////////////////////////////////
    public ReviewStringsTag() : base("CS14StringsReview") { }
}
#endregion
