/// <summary>
/// Find hits of the ninth level (slot 8), drawn with the format "CS14ProFind9".
/// </summary>
internal sealed class ProFindMarkerTagNine : ProFindMarkerTag
{
    public ProFindMarkerTagNine()
        : base(9)
    {
    }
}
