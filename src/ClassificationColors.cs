/*
 * Returns the color for a MarkerKind, choosing between two hex values by whether ThemeHelper
 * reports a dark theme; the hex string is parsed through ColorConverter on every call.
 */
using System.Windows.Media;

internal static class ClassificationColors
{
  public static Color ColorFor(MarkerKind kind)
  {
    bool isDark = false;
    // If the theme query throws, isDark stays false and the light-theme value is returned.
    try
    {
      isDark = ThemeHelper.IsDarkTheme();
    }
    catch
    {
    }

    switch (kind)
    {
      case MarkerKind.Blue:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#064C85" : "#B2F1FA");
      case MarkerKind.Green:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#245700" : "#BFEE7D");
      case MarkerKind.Magenta:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#600060" : "#FFD1FF");
      case MarkerKind.Yellow:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#706800" : "#F6F290");
      case MarkerKind.Red:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#800000" : "#FF9090");
      case MarkerKind.Gray:
      // Kinds without their own case fall through to the Gray pair.
      default:
        return (Color)ColorConverter.ConvertFromString(isDark ? "#606060" : "#D1D1D1");
    }
  }
}
