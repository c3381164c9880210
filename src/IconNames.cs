/// <summary>
/// The icon names.
/// </summary>
internal static class IconNames
{
    /// <summary>
    /// Gets the icon file name.
    /// </summary>
    /// <param name="resBase">The res base.</param>
    /// <returns>
    /// The string.
    /// </returns>
    public static string GetIconFileName(int resBase)
    {
        // A resBase of 0 picks one icon name, and any other value picks the other.
        return string.Format("{0}.ico", resBase == 0 ? "~vs11L" : "~vs11D");
    }
}
