/*
 * Marker format at z-order 1 that fills with the palette color for an index, using a frozen,
 * read-only brush.
 */
using Microsoft.VisualStudio.Text.Classification;
using System.ComponentModel.Composition;
using System.Windows.Media;

internal class ColoredMarkerFormat : MarkerFormatDefinition
{
	public ColoredMarkerFormat(int colorIndex)
	{
		base.ZOrder = 1;
		base.Fill = new SolidColorBrush(MarkerColors.GetMarkerColor(colorIndex));
		base.Fill.Freeze();
	}
}
