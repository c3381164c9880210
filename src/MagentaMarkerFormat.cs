/*
 * Exports, under the name "CS14MagentaMarkerFormat", the editor format that the shared marker
 * format base builds for the magenta marker kind.
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;

[Name("CS14MagentaMarkerFormat")]
[Export(typeof(EditorFormatDefinition))]
internal sealed class MagentaMarkerFormat : OptionsMarkerFormat
{
    public MagentaMarkerFormat()
        : base(MarkerKind.Magenta)
    {
    }
}
