/*
 * Finds the EnvDTE code-model element under the caret, meaning the active point of a document's
 * text selection, by walking the FileCodeModel tree. The walk goes from the top-level elements
 * down into namespace and type members. Three entry points read that point and swallow any
 * exception while doing so, then pass it to one of three recursive searches. One search returns a
 * function or a property accessor together with the part hit, one returns a function or a whole
 * property, and one returns the deepest element of a requested kind. GetStartEditPoint gives an
 * edit point where an element's text begins, and the helpers fetch a TextDocument, returning null
 * on any failure.
 */
using System;
using EnvDTE;

internal static class CodeElementFinder
{
    /// <summary>
    /// given a filecodemodel find the smallest codeElement at the given textpoint.
    /// </summary>
    public static CodeElement FindElementAtSelection(Document documentActive, out ElementPart part)
    {
        TextPoint tpActive = null;
        // The out value is set to Whole first, so it has a value on every return path, including
        // those where the selection or code model can't be read.
        part = ElementPart.Whole;
        TextSelection tsCurrentSelection = null;
        try
        {
            // The cast throws when Selection is not a TextSelection, and reading ActivePoint below
            // can also throw; either failure leaves the point null, and the method then returns
            // null.
            tsCurrentSelection = (TextSelection)documentActive.Selection;
        }
        catch { }
        if (tsCurrentSelection != null)
        {
            try
            {
                tpActive = tsCurrentSelection.ActivePoint;
            }
            catch { }
        }

        CodeElement activeCodeElement = null;
        if (tpActive != null)
        {
            try
            {
                // A null ProjectItem or FileCodeModel makes this dereference throw; the exception
                // is swallowed, so the caller just gets null.
                activeCodeElement = FindElementAtPoint(documentActive.ProjectItem.FileCodeModel.CodeElements, tpActive, out part);
            }
            catch
            {
            }
        }

        return activeCodeElement;
    }

    /// <summary>
    /// given a filecodemodel find the smallest codeElement at the given textpoint.
    /// </summary>
    public static CodeElement FindElementAtActivePoint(Document documentActive)
    {
        // This works like FindElementAtSelection, but uses the simple search, which returns a
        // whole property rather than one of its accessors and reports no part.
        TextPoint tpActive = null;
        TextSelection tsCurrentSelection = null;
        try
        {
            tsCurrentSelection = (TextSelection)documentActive.Selection;
        }
        catch { }
        if (tsCurrentSelection != null)
        {
            try
            {
                tpActive = tsCurrentSelection.ActivePoint;
            }
            catch { }
        }

        CodeElement activeCodeElement = null;
        if (tpActive != null)
        {
            try
            {
                activeCodeElement = FindElementAtPointSimple(documentActive.ProjectItem.FileCodeModel.CodeElements, tpActive);
            }
            catch
            {
            }
        }

        return activeCodeElement;
    }

    /// <summary>
    /// given a filecodemodel find the smallest codeElement at the given textpoint.
    /// </summary>
    public static CodeElement FindElementOfKind(Document documentActive, vsCMElement vsCMElement)
    {
        TextPoint tpActive = null;
        TextSelection tsCurrentSelection = null;
        try
        {
            tsCurrentSelection = (TextSelection)documentActive.Selection;
        }
        catch { }
        if (tsCurrentSelection != null)
        {
            try
            {
                tpActive = tsCurrentSelection.ActivePoint;
            }
            catch { }
        }

        CodeElement activeCodeElement = null;
        if (tpActive != null)
        {
            // Unlike the other two entry points, this call is not inside a try, so exceptions
            // raised while reaching the code model or walking it reach the caller.
            activeCodeElement = FindElementOfKindAtPoint(vsCMElement, documentActive.ProjectItem.FileCodeModel.CodeElements, tpActive);
        }

        return activeCodeElement;
    }

    /// <summary>
    /// given some textpoint find the smallest or closest codeElement under it in the given collection of codeElements
    /// </summary>
    public static CodeElement FindElementAtPoint(CodeElements codeElements, TextPoint tp, out ElementPart part)
    {
        // The out value is reset at every level of the recursion, so it reads Whole unless a
        // getter or setter was actually hit.
        part = ElementPart.Whole;
        if (codeElements == null || codeElements.Count == 0)
            return null;

        foreach (CodeElement codeElement in codeElements)
        {
            // The containment test is inclusive at both ends (start <= tp <= end), so a point
            // sitting exactly on an element's first or last character still selects it.
            if (!codeElement.StartPoint.GreaterThan(tp) &&
                !codeElement.EndPoint.LessThan(tp))
            {
                // Functions are leaves: they are returned at once and nothing nested inside them
                // is searched.
                if (codeElement.Kind == vsCMElement.vsCMElementFunction)
                    return codeElement;
                if (codeElement.Kind == vsCMElement.vsCMElementProperty)
                {
                    // If an element of property kind is not a CodeProperty, the whole search at
                    // this level ends with null instead of trying later siblings.
                    CodeProperty cpProp = codeElement as CodeProperty;
                    if (cpProp == null)
                        return null;

                    CodeFunction cfAccessor = null;
                    try
                    {
                        // Reading Getter or Setter may throw, and such a failure is treated the
                        // same as the accessor being absent.
                        cfAccessor = cpProp.Getter;
                    }
                    catch { }
                    // The accessor test uses strict comparisons, unlike the element test, so a
                    // point exactly on an accessor's first or last character does not select it.
                    if (cfAccessor != null && cfAccessor.StartPoint.LessThan(tp) && cfAccessor.EndPoint.GreaterThan(tp))
                    {
                        part = ElementPart.Getter;
                        return (CodeElement)cfAccessor;
                    }

                    cfAccessor = null;
                    try
                    {
                        cfAccessor = cpProp.Setter;
                    }
                    catch { }
                    if (cfAccessor != null && cfAccessor.StartPoint.LessThan(tp) && cfAccessor.EndPoint.GreaterThan(tp))
                    {
                        part = ElementPart.Setter;
                        return (CodeElement)cfAccessor;
                    }
                    // A point inside the property but outside both accessors, such as on its
                    // declaration line, moves on to the next sibling rather than returning the
                    // property itself.
                    continue;
                }

                CodeElements members = null;

                // Only namespaces and CodeType elements are searched further; any other containing
                // kind ends this branch with no match.
                if (codeElement.Kind == vsCMElement.vsCMElementNamespace)
                    members = ((CodeNamespace)codeElement).Members;
                else if (codeElement is CodeType)
                    members = ((CodeType)codeElement).Members;

                if (members != null && members.Count > 0)
                {
                    // The recursive call writes the same out parameter, so an accessor found
                    // deeper is reported through it; a null result lets the loop try later
                    // siblings that also contain the point.
                    CodeElement childCodeElement = FindElementAtPoint(members, tp, out part);
                    if (childCodeElement != null)
                        return childCodeElement;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// given some textpoint find the smallest or closest codeElement under it in the given collection of codeElements
    /// </summary>
    public static CodeElement FindElementAtPointSimple(CodeElements codeElements, TextPoint tp)
    {
        if (codeElements == null || codeElements.Count == 0)
            return null;

        foreach (CodeElement codeElement in codeElements)
        {
            if (!codeElement.StartPoint.GreaterThan(tp) &&
                !codeElement.EndPoint.LessThan(tp))
            {
                // Functions and properties are both treated as leaves here, and no accessor
                // detection is done.
                if (codeElement.Kind == vsCMElement.vsCMElementFunction ||
                    codeElement.Kind == vsCMElement.vsCMElementProperty)
                {
                    return codeElement;
                }

                CodeElements members = null;

                if (codeElement.Kind == vsCMElement.vsCMElementNamespace)
                    members = ((CodeNamespace)codeElement).Members;
                else if (codeElement is CodeType)
                    members = ((CodeType)codeElement).Members;

                if (members != null && members.Count > 0)
                {
                    CodeElement childCodeElement = FindElementAtPointSimple(members, tp);
                    if (childCodeElement != null)
                        return childCodeElement;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// given some textpoint find the smallest or closest codeElement under it in the given collection of codeElements and restrict the search by CodeElement kind vsCMElement
    /// </summary>
    public static CodeElement FindElementOfKindAtPoint(vsCMElement vsCMElement, CodeElements codeElements, TextPoint tp)
    {
        if (codeElements == null || codeElements.Count == 0)
            return null;

        // This holds the best match found under the current containing sibling; it is only
        // non-null when the method returns, so every iteration effectively starts empty.
        CodeElement retElement = null;

        foreach (CodeElement codeElement in codeElements)
        {
            if (!codeElement.StartPoint.GreaterThan(tp) &&
                !codeElement.EndPoint.LessThan(tp))
            {
                // A match is remembered, but the search still goes deeper, so a nested match of
                // the same kind wins; for example, searching for classes with the caret inside a
                // nested class returns the nested class.
                if (codeElement.Kind == vsCMElement)
                    retElement = codeElement;

                CodeElements members = null;
                if (codeElement.Kind == vsCMElement.vsCMElementNamespace)
                {
                    members = ((CodeNamespace)codeElement).Members;
                }
                else if (codeElement is CodeType)
                {
                    members = ((CodeType)codeElement).Members;
                }
                else if (codeElement is CodeFunction)
                {
                    // Functions are searched through their Parameters, so a search for the
                    // parameter kind can return the parameter under the caret.
                    members = ((CodeFunction)codeElement as CodeFunction).Parameters;
                }

                if (members != null && members.Count > 0)
                {
                    CodeElement childCodeElement = FindElementOfKindAtPoint(vsCMElement, members, tp);
                    if (childCodeElement != null)
                        retElement = childCodeElement;
                }

                // The search returns at the first containing sibling that produced any match; if
                // none did, the loop keeps going and may end with null.
                if (retElement != null)
                    return retElement;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns an edit point where the element's text starts, counting leading attributes for
    /// types, functions and properties; a null element gives null.
    /// </summary>
    public static EditPoint GetStartEditPoint(CodeElement codeElement)
    {
        if (codeElement == null)
        {
            return null;
        }
        switch (codeElement.Kind)
        {
            case vsCMElement.vsCMElementClass:
                CodeClass codeClassCE = codeElement as CodeClass;
                // EnvDTE collections are indexed from 1, so Item(1) is the first attribute, and
                // the edit point starts there so that the attributes are included.
                if (codeClassCE.Attributes.Count > 0)
                {
                    return (codeClassCE.Attributes.Item(1).StartPoint.CreateEditPoint());
                }
                else
                {
                    return (codeClassCE.StartPoint.CreateEditPoint());
                }
            case vsCMElement.vsCMElementFunction:
                CodeFunction cfCF = codeElement as CodeFunction;
                // vsCMPartWholeWithAttributes makes the start point cover any attributes placed on
                // the function or property.
                return (cfCF.GetStartPoint(vsCMPart.vsCMPartWholeWithAttributes).CreateEditPoint());
            case vsCMElement.vsCMElementProperty:
                CodeProperty cpCP = codeElement as CodeProperty;
                return (cpCP.GetStartPoint(vsCMPart.vsCMPartWholeWithAttributes).CreateEditPoint());
            // nested class            
            default:
                // Other code types are handled like classes; anything else starts at its own
                // StartPoint, and its attributes are not considered.
                if (codeElement.IsCodeType)
                {
                    CodeType ctCT = codeElement as CodeType;
                    if (ctCT.Attributes.Count > 0)
                    {
                        return (ctCT.Attributes.Item(1).StartPoint.CreateEditPoint());
                    }
                    else
                    {
                        return (ctCT.StartPoint.CreateEditPoint());
                    }
                }
                else
                    return (codeElement.StartPoint.CreateEditPoint());
        }
    }

    #region Helpers

    public static TextDocument GetTextDocumentOfProjectItem(ProjectItem projectItem)
    {
        try
        {
            // A null Document makes GetTextDocument's call throw, which that method catches and
            // turns into null.
            return GetTextDocument(projectItem.Document);
        }
        catch
        {
        }
        return null;
    }

    public static TextDocument GetTextDocumentOfElement(CodeElement codeElement)
    {
        try
        {
            return GetTextDocumentOfProjectItem(codeElement.ProjectItem);
        }
        catch
        {
        }
        return null;
    }

    public static TextDocument GetTextDocument(Document document)
    {
        try
        {
            // Object("TextDocument") asks the document for its text automation object, and the as
            // cast yields null when the result is not one.
            return document.Object("TextDocument") as TextDocument;
        }
        catch
        {
        }
        return null;
    }
    #endregion
}
