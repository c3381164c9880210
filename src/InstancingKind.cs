/// <summary>
/// Whether a code map item is an instance member or a static (Shared) one.
/// </summary>
internal enum InstancingKind
{
    None,
    Static
}
