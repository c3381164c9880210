internal sealed class FiveLevelMarkerFormat : ProFindMarkerTag
{
    /// <summary>
    /// Passes level 5 to the base marker tag.
    /// </summary>
    public FiveLevelMarkerFormat() : base(5)
    {
    }
}
