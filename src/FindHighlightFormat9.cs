using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind9")]
internal sealed class FindHighlightFormat9 : ColoredMarkerFormat
{
    /// <summary>
    /// Passes 9 to the base marker format; the exported name must match what taggers request.
    /// </summary>
    public FindHighlightFormat9()
        : base(9)
    {
    }
}
