/*
 * Exports a named editor format whose settings all come from the base marker format, which is
 * given the cyan marker kind.
 */
using System.ComponentModel.Composition;
using System.Windows;

using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

#region CS14CyanMarkerFormat

[Export(typeof(EditorFormatDefinition))]
[Name("CS14CyanMarkerFormat")]
sealed class CyanMarkerFormatDefinition : OptionsMarkerFormat
{
	public CyanMarkerFormatDefinition()
		: base(MarkerKind.Cyan)
	{
	}
}

#endregion
