using Microsoft.VisualStudio.Text.Tagging;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text;

/// <summary>
/// Gray marker tag. 
/// </summary>
internal sealed class GrayMarkerTag : TextMarkerTag
{
    /// <summary>
    /// Local ctor.
    /// </summary>
    public GrayMarkerTag() : base("CS14GrayMarkerFormat") { }
}
