/// <summary>
/// Marker tag fixed at level 4 of its base tag.
/// </summary>
internal sealed class ProFindLevel4Tag : ProFindMarkerTag
{
    public ProFindLevel4Tag() : base(4)
    {
    }
}
