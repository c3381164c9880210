/*
 * Returns one fixed colour, parsed once from a hex colour string, whatever type value is passed.
 */
using System.Windows.Media;

#region static class HighlightColors
internal static class HighlightColors
{
    private static Color m_ALT_KEY_NEXT_SELECTION_HIGHLIGHT_COLOR = (Color)ColorConverter.ConvertFromString("#7072B789");

    public static Color GetHighlightColor( int type )
    {
        return m_ALT_KEY_NEXT_SELECTION_HIGHLIGHT_COLOR;
    }
}
#endregion
