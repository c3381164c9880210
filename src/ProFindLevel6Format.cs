using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Marker format of the find hits of level 6; the base is given the colour index 6.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind6")]
internal sealed class ProFindLevel6Format : ColoredMarkerFormat
{
	public ProFindLevel6Format() : base(6) { }
}
