internal sealed class DefaultOptionsPage2 : ProFindMarkerTag
{
    /// <summary>
    /// The marker number 4 is passed to the shared marker tag base.
    /// </summary>
    public DefaultOptionsPage2() : base(4)
    {
    }
}
