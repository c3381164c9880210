/// <summary>
/// Thickness of a rich-comment separator line.
/// </summary>
internal enum LineThickness
{
    None,
    Thin,
    Medium,
    Thick
}
