/// <summary>
/// ProFind marker tag fixed at level 2 through the base constructor.
/// </summary>
internal sealed class ProFindLevel2Tag : ProFindMarkerTag
{
    public ProFindLevel2Tag()
        : base(2)
    {
    }
}
