/// <summary>
/// Language of a code map; stored as an int with the workbench items.
/// </summary>
internal enum CodeContextKind
{
    CSharp,
    VB,
    CPP
}
