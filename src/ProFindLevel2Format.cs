using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region Find Marker definition
/// <summary>
/// Defines an editor format for the search results highlight.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[Name("CS14ProFind2")]
internal sealed class ProFindLevel2Format : ColoredMarkerFormat
{
	/// <summary>
	/// The base is given the colour index 2.
	/// </summary>
	public ProFindLevel2Format() : base(2) { }
}
#endregion //Find Marker definition
