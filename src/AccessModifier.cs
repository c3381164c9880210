/// <summary>
/// Access levels a code model element can carry; a default (zero) value is Private.
/// </summary>
internal enum AccessModifier
{
    Private = 0,
    Public = 1,
    Protected = 2,
    Internal = 3,
    ProtectedInternal = 4,
}
