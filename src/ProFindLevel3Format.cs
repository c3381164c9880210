using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Marker format of the find hits of level 3; the base is given the colour index 3.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind3")]
internal sealed class ProFindLevel3Format : ColoredMarkerFormat
{
	public ProFindLevel3Format() : base(3) { }
}
