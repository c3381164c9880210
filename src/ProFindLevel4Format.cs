/*
 * Exports the editor format named CS14ProFind4, built by passing level 4 to ColoredMarkerFormat.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind4")]
internal sealed class ProFindLevel4Format : ColoredMarkerFormat {
    public ProFindLevel4Format()
        : base(4) {
    }
}
