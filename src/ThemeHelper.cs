/*
 * Decides whether the IDE uses a dark theme, reads the editor's plain-text background, and
 * lightens or darkens colors. IsDarkTheme first compares the theme GUID stored in the current
 * user's registry against three known values. Failing those, it judges the brightness of the
 * editor background. A missing registry value or an unavailable service leads to the light answer.
 */
#region Using Directives

using System;
using System.Drawing;

using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell.Interop;

using Microsoft.Win32;

#endregion

/// <summary>
///   Color related methods nesting.
/// </summary>
internal static class ThemeHelper
{
  public static bool IsDarkTheme()
  {
    // GetStoredThemeGuid lowercases the value, so it can match these lowercase constants.
    string storedThemeGuid = GetStoredThemeGuid(PackageServices.GetDte().RegistryRoot);

    const string ThemeGuid_Light1 = "de3dbbcd-f642-433c-8353-8f1df4370aba";
    const string ThemeGuid_Light2 = "a4d6a176-b948-4b29-8c66-53c97a1ed7d0";
    const string ThemeGuid_Dark = "1ded0138-47ce-435e-84ef-9ec1f439b749";

    if (storedThemeGuid == ThemeGuid_Light1 || storedThemeGuid == ThemeGuid_Light2) return false;
    if (storedThemeGuid == ThemeGuid_Dark) return true;

    Color bgPlainText = GetEditorBackgroundColor();
    // Transparent marks a failed lookup and counts as light.
    if (bgPlainText == Color.Transparent) return false;

    // Integer average: background (30, 30, 30) gives 30 and counts as dark, while (200, 200, 200)
    // gives 200 and counts as light.
    int averageOfRgb = (bgPlainText.R + bgPlainText.G + bgPlainText.B)/3;

    return averageOfRgb < 100;
  }

  private static string GetStoredThemeGuid(string registryRoot)
  {
    string retVal = string.Empty;

    try
    {
      string keyPath = string.Format(@"{0}\General", registryRoot);
      // Opened read-only; a missing key or any exception leaves the empty string, which matches no
      // GUID and falls through to the color test.
      RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, false);

      if (key != null)
      {
        retVal = key.GetValue("CurrentTheme", string.Empty).ToString().ToLower();
      }
    }
    catch
    {
      // Do nothing!
    }

    return retVal;
  }

  public static Color GetEditorBackgroundColor()
  {
    IVsFontAndColorStorage fcService;

    try
    {
      fcService =
        (IVsFontAndColorStorage) PackageServices.GetServiceProvider().GetService(typeof(SVsFontAndColorStorage));
    }
    catch
    {
      DebugLog.LogMessage("Could not get IVsFontAndColorStorage service");
      return Color.Transparent;
    }

    try
    {
      Guid category = DefGuidList.guidTextEditorFontCategory;
      // Read-only, with default colors loaded and automatic colors excluded, so the item holds a
      // concrete background color.
      fcService.OpenCategory(ref category,
        (uint) (__FCSTORAGEFLAGS.FCSF_READONLY | __FCSTORAGEFLAGS.FCSF_LOADDEFAULTS | __FCSTORAGEFLAGS.FCSF_NOAUTOCOLORS));

      ColorableItemInfo[] colorInfo = new ColorableItemInfo[1];

      fcService.GetItem("Plain Text", colorInfo);

      // crBackground is a Win32 COLORREF, which FromOle turns into a Color.
      Color bgColor = ColorTranslator.FromOle((int) colorInfo[0].crBackground);

      fcService.CloseCategory();

      return bgColor;
    }
    catch
    {
      return Color.Transparent;
    }
  }

  /// <summary>
  /// Example: with factor -0.25 each channel is multiplied by 0.75, so 200 becomes 150; with factor
  /// 0.5, 100 becomes (155 * 0.5) + 100 = 177.5, cast to 177. Alpha is kept unchanged.
  /// </summary>
  public static System.Windows.Media.Color AdjustColor(System.Windows.Media.Color color, float correctionFactor)
  {
    // -1 fully dark, 0 no change, 1 fully bright

    float red = (float) color.R;
    float green = (float) color.G;
    float blue = (float) color.B;

    if (correctionFactor < 0)
    {
      correctionFactor = 1 + correctionFactor;
      red *= correctionFactor;
      green *= correctionFactor;
      blue *= correctionFactor;
    }
    else
    {
      red = ((255 - red)*correctionFactor) + red;
      green = ((255 - green)*correctionFactor) + green;
      blue = ((255 - blue)*correctionFactor) + blue;
    }

    return System.Windows.Media.Color.FromArgb(color.A, (byte) red, (byte) green, (byte) blue);
  }
}
