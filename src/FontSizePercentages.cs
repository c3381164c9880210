/// <summary>
/// Holds the setting names for relative font sizes and a process-wide base font size. It scales
/// that base by a percentage read from the XComments settings.
/// </summary>
internal static class FontSizePercentages {
    /// <summary>
    /// Names of the relative font size settings
    /// </summary>
    public static string PercentXlName() { return "PercentXL"; }
    public static string PercentXxlName() { return "PercentXXL"; }
    public static string PercentXsName() { return "PercentXS"; }
    public static string PercentXxsName() { return "PercentXXS"; }
    public static string PercentH1Name() { return "PercentH1"; }
    public static string PercentH2Name() { return "PercentH2"; }
    public static string PercentH3Name() { return "PercentH3"; }
    public static string PercentH4Name() { return "PercentH4"; }
    public static string PercentH5Name() { return "PercentH5"; }
    public static string PercentH6Name() { return "PercentH6"; }

    /// <summary>
    /// This value is shared by all callers. It stays 0 until SetBaseFontSize runs, so scaled sizes
    /// come out 0 before that.
    /// </summary>
    private static int _baseFontSize;

    public static int BaseFontSize() {
        return _baseFontSize;
    }

    public static void SetBaseFontSize(int value) {
        _baseFontSize = value;
    }

    /// <summary>
    /// Reads the setting "XC_" + p as a percentage of the base size and truncates the product to an
    /// int. For example, 150 with base 12 gives 18, and 125 with base 13 gives 16.25, which becomes
    /// 16. Any failure, such as a missing key or a value that is not an int, returns the base
    /// unchanged.
    /// </summary>
    public static int GetScaledFontSize(string p) {
        try {
            string key = string.Format("XC_{0}", p);
            return (int)((int)(SyvoRix.CodeSMART.Features.XComments.Settings.Default[key]) / 100.0 * BaseFontSize());
        } catch {
            return BaseFontSize();
        }
    }
}
