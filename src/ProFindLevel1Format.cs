/*
 * Exports the editor format definition named "CS14ProFind1", passing 1 to the shared
 * colored-marker base.
 */
#region Our using

using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;

#endregion

[Export(typeof(Microsoft.VisualStudio.Text.Classification.EditorFormatDefinition))]
[Name("CS14ProFind1")]
internal sealed class ProFindLevel1Format : ColoredMarkerFormat {
	public ProFindLevel1Format() : base(1) {}
}
