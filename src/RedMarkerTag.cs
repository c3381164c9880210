using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// Red marker tag; its look comes from the CS14RedMarkerFormat editor format.
/// </summary>
internal sealed class RedMarkerTag : TextMarkerTag
{
    public RedMarkerTag()
        : base("CS14RedMarkerFormat")
    {
    }
}
