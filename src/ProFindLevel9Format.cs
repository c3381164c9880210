/*
 * Exports the marker format named CS14ProFind9, which adds nothing beyond the colored-marker base
 * class set up with level 9.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind9")]
internal sealed class ProFindLevel9Format : ColoredMarkerFormat
{
    public ProFindLevel9Format()
        : base(9)
    {
    }
}
