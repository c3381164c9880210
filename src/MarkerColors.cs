/*
 * Maps a marker color index to one of ten fixed colors, which are parsed once from hex strings by
 * WPF's ColorConverter when the class is first used. Indexes 1 through 9 each select a distinct
 * color, and every other value, including 0 and negatives, falls back to gray.
 */
using System.Windows.Media;

internal static class MarkerColors
{
	private static Color roseColor = (Color)ColorConverter.ConvertFromString("#70B85C80");

	private static Color orangeColor = (Color)ColorConverter.ConvertFromString("#70DB7D5D");

	private static Color goldColor = (Color)ColorConverter.ConvertFromString("#70DCBB44");

	private static Color limeColor = (Color)ColorConverter.ConvertFromString("#70ABE42E");

	private static Color greenColor = (Color)ColorConverter.ConvertFromString("#7072B789");

	private static Color grayColor = (Color)ColorConverter.ConvertFromString("#70C0C0C0");

	private static Color redColor = (Color)ColorConverter.ConvertFromString("#70C12A35");

	private static Color blueColor = (Color)ColorConverter.ConvertFromString("#705BA1CA");

	private static Color purpleColor = (Color)ColorConverter.ConvertFromString("#708571C7");

	private static Color yellowColor = (Color)ColorConverter.ConvertFromString("#70FFDF20");

	/// <summary>
	/// Example: index 6 returns blueColor, while index 10 or -1 returns grayColor. Color is a
	/// struct, so each caller receives its own copy and cannot alter the palette.
	/// </summary>
	public static Color GetMarkerColor(int colorIndex)
	{
		switch (colorIndex)
		{
			case 1:
				return MarkerColors.goldColor;
			case 2:
				return MarkerColors.orangeColor;
			case 3:
				return MarkerColors.limeColor;
			case 4:
				return MarkerColors.yellowColor;
			case 5:
				return MarkerColors.purpleColor;
			case 6:
				return MarkerColors.blueColor;
			case 7:
				return MarkerColors.roseColor;
			case 8:
				return MarkerColors.redColor;
			case 9:
				return MarkerColors.greenColor;
			default:
				return MarkerColors.grayColor;
		}
	}
}
