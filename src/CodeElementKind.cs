/// <summary>
/// Declaration kinds a code model element can take through SetKind; field models such as
/// EnumMemberModel use Field.
/// </summary>
internal enum CodeElementKind
{
    Namespace = 0,
    Class = 1,
    Module = 2,
    Interface = 3,
    Struct = 4,
    Enum = 5,
    Function = 6,
    Constructor = 7,
    Destructor = 8,
    Property = 9,
    PropertyAccessor = 10,
    Event = 11,
    Delegate = 12,
    Operator = 13,
    Field = 14,
    DeclareDecl = 15,
    NotSet = 16,
}
