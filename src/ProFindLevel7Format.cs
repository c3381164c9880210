/*
 * Exports the level-7 ProFind marker format under the name CS14ProFind7; the level is passed to
 * the base constructor.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;

[Name("CS14ProFind7")]
[Export(typeof(EditorFormatDefinition))]
internal sealed class ProFindLevel7Format : ColoredMarkerFormat
{
    public ProFindLevel7Format() : base(7) { }
}
