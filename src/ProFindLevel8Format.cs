/*
 * Exports the editor format named CS14ProFind8, built by the colored-marker base class at level 8.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region Optional XL
[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind8")]
internal sealed class ProFindLevel8Format : ColoredMarkerFormat
{
    public ProFindLevel8Format() : base(8)
    {
    }
}
#endregion
