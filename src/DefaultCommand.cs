internal sealed class DefaultCommand : ProFindMarkerTag
{
    /// <summary>
    /// Fixes this tag to kind 2 of the base type.
    /// </summary>
    public DefaultCommand()
        : base(2)
    {
    }
}
