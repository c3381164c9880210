using System;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.CodeMap;

/// <summary>
/// The code map's rules for which elements it shows: by kind (the item kind filter), by the
/// "show variables, constants and enum items" level and by the text typed in the filter box;
/// and which #region of a type a member is grouped under.
/// </summary>
internal static class CodeMapFilter
{
    /// <summary>
    /// The kind filter holds one flag per CodeMapItemKind; a kind with no flag (an older, shorter
    /// array) is shown.
    /// </summary>
    public static bool IsKindShown(bool[] showItemKinds, CodeMapItemKind kind)
    {
        int index = (int)kind;
        if (showItemKinds == null || index < 0 || index >= showItemKinds.Length)
        {
            return true;
        }
        return showItemKinds[index];
    }

    /// <summary>
    /// Level 0 shows no variables, constants or enum items, 1 only the public ones, 2 all of them.
    /// </summary>
    public static bool IsFieldShown(int level, bool isPublic)
    {
        return level >= 2 || (level == 1 && isPublic);
    }

    /// <summary>
    /// An empty filter matches everything; otherwise the text must contain the filter, ignoring
    /// case.
    /// </summary>
    public static bool MatchesText(string text, string filter)
    {
        if (string.IsNullOrEmpty(filter))
        {
            return true;
        }
        return (text ?? string.Empty).IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) != -1;
    }

    /// <summary>
    /// API declarations show only when they are on; variables, constants and enum items only at
    /// their "show" level. Other members always show (the kind filter applies later).
    /// </summary>
    public static bool IsMemberShown(CodeModelElement element, CodeMapSettings settings)
    {
        switch (element.GetKind())
        {
            case CodeElementKind.DeclareDecl:
                return settings.ShowApiDeclares();
            case CodeElementKind.Field:
                return IsFieldShown(settings.DimmingLevel(), element.GetAccess() == AccessModifier.Public);
            default:
                return true;
        }
    }

    /// <summary>
    /// The innermost #region holding the element, when that region starts inside the container
    /// element; a region around the whole container belongs to the level above. Null otherwise.
    /// </summary>
    public static TrackedSpanNode FindRegion(EditorDocumentBase document, CodeModelElement element, CodeModelElement container)
    {
        TrackedSpanNode region = document.GetMarkerAtPosition(element.GetElementSpan().Start);
        if (region == null || !IsInside(region, container, document.GetTextBuffer().CurrentSnapshot))
        {
            return null;
        }
        return region;
    }

    /// <summary>
    /// Whether the region starts inside the container element's body.
    /// </summary>
    public static bool IsInside(TrackedSpanNode region, CodeModelElement container, ITextSnapshot snapshot)
    {
        if (region == null || container == null)
        {
            return false;
        }
        Span extent = region.GetEndSpanFor(snapshot);
        Span span = container.GetBodySpan();
        return extent.Start > span.Start && extent.Start < span.End;
    }
}
