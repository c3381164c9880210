using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// This class defines the editor format of the gray marker.
/// </summary>
[Name("CS14GrayMarkerFormat"), Export(typeof(EditorFormatDefinition))]
internal sealed class GrayMarkerFormat : OptionsMarkerFormat {
   /// <summary>
   /// The export name CS14GrayMarkerFormat is the key the editor uses to find this format.
   /// </summary>
   public GrayMarkerFormat() : base(MarkerKind.Gray) {
   }
}
