/// <summary>
/// Find hits of the ninth level (slot 8), drawn with the format "CS14ProFind9".
/// </summary>
internal sealed class ProFindLevel9Tag : ProFindMarkerTag
{
    public ProFindLevel9Tag()
        : base(9)
    {
    }
}
