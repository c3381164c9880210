/// <summary>
/// Find hits of the fifth level; the shared base is given 5.
/// </summary>
internal sealed class ProFindLevel5Tag : ProFindMarkerTag
{
    public ProFindLevel5Tag() : base(5)
    {
    }
}
