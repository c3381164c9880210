using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Marker format of the find hits of level 10; the base is given the colour index 10.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind10")]
internal sealed class ProFindLevel10Format : ColoredMarkerFormat
{
	public ProFindLevel10Format() : base(10) { }
}
