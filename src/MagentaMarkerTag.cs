/*
 * Text marker tag tied by name to the CS14MagentaMarkerFormat editor format.
 */
using Microsoft.VisualStudio.Text.Tagging;


internal sealed class MagentaMarkerTag : TextMarkerTag
{
    public MagentaMarkerTag()
        : base("CS14MagentaMarkerFormat")
    {
    }

}
