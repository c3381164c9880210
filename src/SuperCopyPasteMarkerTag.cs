using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// Marks pasted text; drawn with the marker format named "CS14SuperCopyPaste".
/// </summary>
internal sealed class SuperCopyPasteMarkerTag : TextMarkerTag
{
    public SuperCopyPasteMarkerTag()
        : base("CS14SuperCopyPaste")
    {
    }
}
