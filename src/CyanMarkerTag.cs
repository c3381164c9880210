/*
 * Text marker tag tied by name to the CS14CyanMarkerFormat editor format.
 */
using Microsoft.VisualStudio.Text.Tagging;


internal sealed class CyanMarkerTag : TextMarkerTag
{
    public CyanMarkerTag()
        : base("CS14CyanMarkerFormat")
    {
    }

}
