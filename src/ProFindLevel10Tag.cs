/// <summary>
/// A marker tag for level 10, created by passing that level to ProFindMarkerTag.
/// </summary>
internal sealed class ProFindLevel10Tag : ProFindMarkerTag {
    public ProFindLevel10Tag()
        : base(10) {
    }
}
