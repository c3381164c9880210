/// <summary>
/// Find hits of the first level (slot 0), drawn with the format "CS14ProFind1".
/// </summary>
internal sealed class DefaultLevelHighlighter : ProFindMarkerTag
{
    public DefaultLevelHighlighter()
        : base(1)
    {
    }
}
