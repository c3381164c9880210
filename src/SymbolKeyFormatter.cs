using System.Text;

/// <summary>
/// Builds string keys for code elements.
/// </summary>
/// <threadsafety static="true" instance="false" />
internal static class SymbolKeyFormatter
{
    /// <summary>
    /// Converts the specified code element
    /// object to its string representation.
    /// </summary>
    public static string FormatKey(CodeModelElement element)
    {
        // An empty replacement name and index 0 make the key the plain qualified name, with no "~"
        // suffix.
        return FormatKey(element, string.Empty, 0);
    }

    /// <summary>
    /// Converts the specified code element
    /// object, along with the specified parameter optional modifications, to its string representation.
    /// </summary>
    public static string FormatKey(CodeModelElement element, string replacementName, int index)
    {
        // Get text
        StringBuilder key = new StringBuilder();

        MemberSignature signature;
        IContainedSymbol containedSymbol;

        if (element is MemberSignature)
        {
            // Only the trailing simple name is replaced and the qualifying prefix is kept. For
            // example, "Ns.Type.Run" with replacement "Stop" keeps the first 11 - 3 = 8
            // characters, "Ns.Type.", and gives "Ns.Type.Stop".
            string name = replacementName.Length > 0
                ? string.Format("{0}{1}", element.GetQualifiedName().Substring(0, element.GetQualifiedName().Length - element.GetName().Length), replacementName)
                : element.GetQualifiedName();

            string staticMarker = element.GetIsStatic()
                ? "static#"
                : string.Empty;

            signature = element as MemberSignature;

            // The static marker, the flag and the joined parameter types are part of the key, so
            // overloads with the same name get different keys.
            key.Append(string.Format(
                "{0}{1}#{2}#{3}",
                name,
                staticMarker,
                signature.IsOverride(),
                CodeTextHelpers.JoinTypeNames(signature.GetTokens())));
        }
        else
        {
            key.Append(element.GetQualifiedName());
        }

        if (element is IContainedSymbol)
        {
            containedSymbol = element as IContainedSymbol;

            if (containedSymbol.GetDisplayName().Length > 0)
            {
                // The container name goes in front of the finished key, so it comes before any
                // static marker, flag or parameter part.
                key.Insert(0, string.Format("{0}.", containedSymbol.GetDisplayName()));
            }
        }

        // An index of 0 or below adds nothing. An index of 2 appends "~2".
        if (index > 0)
        {
            key.Append(string.Format("~{0}", index));
        }

        return key.ToString();
    }
}
