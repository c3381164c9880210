/*
 * Exports, under the name "CS14YellowMarkerFormat", the editor format that the shared marker
 * format base builds for the yellow marker kind.
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;

[Name("CS14YellowMarkerFormat")]
[Export(typeof(EditorFormatDefinition))]
internal sealed class YellowMarkerFormat : OptionsMarkerFormat
{
    public YellowMarkerFormat()
        : base(MarkerKind.Yellow)
    {
    }
}
