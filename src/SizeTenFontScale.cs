internal sealed class SizeTenFontScale : ProFindMarkerTag {
    /// <summary>
    /// The value 10 is passed to ProFindMarkerTag.
    /// </summary>
    public SizeTenFontScale()
        : base(10) {
    }
}
