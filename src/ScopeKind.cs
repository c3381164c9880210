/// <summary>
/// Scope of a code map item; only its default value is used so far.
/// </summary>
internal enum ScopeKind
{
}
