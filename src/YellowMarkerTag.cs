/*
 * Text marker tag that applies the "CS14YellowMarkerFormat" format to the spans it marks.
 */
using Microsoft.VisualStudio.Text.Tagging;
#pragma warning disable 1591

internal sealed class YellowMarkerTag : TextMarkerTag
{
    public YellowMarkerTag()
        : base("CS14YellowMarkerFormat")
    {
    }
}
