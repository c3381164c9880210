/*
 * Exports an editor format that passes level 5 to the shared coloured-marker base and adds nothing
 * of its own.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Name("CS14ProFind5")]
[Export(typeof(EditorFormatDefinition))]
internal sealed class ProFindLevel5Format : ColoredMarkerFormat
{
	public ProFindLevel5Format()
		: base(5)
	{
	}
}
