/// <summary>
/// Find hits of the first level (slot 0), drawn with the format "CS14ProFind1".
/// </summary>
internal sealed class ProFindLevel1Tag : ProFindMarkerTag
{
    public ProFindLevel1Tag()
        : base(1)
    {
    }
}
