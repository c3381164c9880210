using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind4")]
internal sealed class ProFindHighlightFormat2 : ColoredMarkerFormat {
    /// <summary>
    /// Marker format number 4. The name "CS14ProFind4" carries the same number.
    /// </summary>
    public ProFindHighlightFormat2()
        : base(4) {
    }
}
