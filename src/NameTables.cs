/*
 * Provides static lookup tables that map access modifiers and element kinds to text. One pair of
 * tables gives lowercase C# keywords, and the other gives capitalized display names; for Internal
 * and ProtectedInternal those use Visual Basic's Friend wording.
 */
using System.Collections.Generic;

internal static class NameTables {
    /// <summary>
    /// Gives the keyword text for each access modifier; ProtectedInternal spans two words.
    /// </summary>
    public static Dictionary<AccessModifier, string> AccessModifierKeywords = new Dictionary<AccessModifier, string> {
        { AccessModifier.Private, "private" },
        { AccessModifier.Public, "public" },
        { AccessModifier.Protected, "protected" },
        { AccessModifier.ProtectedInternal, "protected internal" },
        { AccessModifier.Internal, "internal" }
    };

    /// <summary>
    /// For example, ProtectedInternal displays as "Protected Friend".
    /// </summary>
    public static Dictionary<AccessModifier, string> AccessModifierDisplayNames = new Dictionary<AccessModifier, string> {
        { AccessModifier.Private, "Private" },
        { AccessModifier.Public, "Public" },
        { AccessModifier.Protected, "Protected" },
        { AccessModifier.ProtectedInternal, "Protected Friend" },
        { AccessModifier.Internal, "Friend" }
    };

    /// <summary>
    /// This table has no Module entry, unlike TypeDisplayNames. Indexing it with Module throws
    /// KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    public static Dictionary<CodeElementKind, string> TypeKeywords = new Dictionary<CodeElementKind, string> {
        { CodeElementKind.Class, "class" },
        { CodeElementKind.Delegate, "delegate" },
        { CodeElementKind.Enum, "enum" },
        { CodeElementKind.Interface, "interface" },
        { CodeElementKind.Namespace, "namespace" },
        { CodeElementKind.Operator, "operator" },
        { CodeElementKind.Struct, "struct" }
    };

    public static Dictionary<CodeElementKind, string> TypeDisplayNames = new Dictionary<CodeElementKind, string> {
        { CodeElementKind.Class, "Class" },
        { CodeElementKind.Delegate, "Delegate" },
        { CodeElementKind.Enum, "Enum" },
        { CodeElementKind.Interface, "Interface" },
        { CodeElementKind.Module, "Module" },
        { CodeElementKind.Namespace, "Namespace" },
        { CodeElementKind.Operator, "Operator" },
        { CodeElementKind.Struct, "Struct" }
    };
}
