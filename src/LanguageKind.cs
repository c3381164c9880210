/// <summary>
/// Source language of a buffer, taken from its content type; CMLangNA for any other content.
/// </summary>
internal enum LanguageKind
{
    CMLangNA,
    CSharp,
    VisualBasic
}
