/*
 * Text marker tag that the editor draws with the format named CS14GreenMarkerFormat.
 */
using Microsoft.VisualStudio.Text.Tagging;

internal sealed class GreenMarkerTag : TextMarkerTag
{
   public GreenMarkerTag() : base("CS14GreenMarkerFormat")
   {
   }
}
