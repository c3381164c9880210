/*
 * Exports under the name CS14GreenMarkerFormat an editor format definition whose appearance comes
 * from the base class for the green marker kind.
 */
using System.ComponentModel.Composition;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(Microsoft.VisualStudio.Text.Classification.EditorFormatDefinition))]
[Microsoft.VisualStudio.Utilities.NameAttribute("CS14GreenMarkerFormat")]
sealed class GreenMarkerFormat : OptionsMarkerFormat
{
	public GreenMarkerFormat() : base(MarkerKind.Green)
	{
	}
}
