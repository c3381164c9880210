/*
 * Exports the editor format named CS14RedMarkerFormat; the OptionsMarkerFormat base supplies its
 * look for MarkerKind.Red.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(EditorFormatDefinition))]
[Name("CS14RedMarkerFormat")]
internal sealed class RedMarkerFormatDefinition : OptionsMarkerFormat
{
   public RedMarkerFormatDefinition() : base(MarkerKind.Red)
   {
   }
}
