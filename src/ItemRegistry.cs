using System.Collections.Generic;

/// <summary>
/// Root of a document's code model: holds the top-level elements and the file's using/Imports
/// table (short name or alias to full name). It is not an element itself.
/// </summary>
internal sealed class ItemRegistry : CodeModelContext, IInheritedMembers
{
    private readonly List<CodeModelElement> members = new List<CodeModelElement>();
    private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

    public List<CodeModelElement> GetMembers()
    {
        return members;
    }

    public Dictionary<string, string> GetSettings()
    {
        return settings;
    }
}
