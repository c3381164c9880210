/*
 * Builds a code-model element for an interface from C# or Visual Basic syntax. It passes the
 * type's bounds and modifiers to the base wrapper, marks the element as an interface with an empty
 * base type name, and appends each listed base interface's text to the interfaces list.
 */
using Microsoft.CodeAnalysis;
using CSharpSyntax = Microsoft.CodeAnalysis.CSharp.Syntax;
using VBSyntax = Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// I.e. public interface IMyInterface ...
/// </summary>
internal sealed class InterfaceDeclarationModel : TypeDeclarationWrapper {
    /// <summary>
    /// In C#, the braces' tokens mark the type's bounds.
    /// </summary>
    public InterfaceDeclarationModel(CSharpSyntax.InterfaceDeclarationSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : base(decl, decl.Identifier, decl.OpenBraceToken, decl.CloseBraceToken, decl.Modifiers, null,
        context, document) {
        SetKind(CodeElementKind.Interface);
        // Interfaces have no base class, so inherited interfaces go only into GetInterfaces.
        BaseTypeName = string.Empty;

        // BaseList is null when the declaration has no colon clause.
        if (decl.BaseList != null) {
            if (decl.BaseList.Types.Count > 0) {
                foreach (var kind in decl.BaseList.Types)
                    GetInterfaces().Add(kind.Type.ToString());
            }
        }
    }

    /// <summary>
    /// VB interfaces are bounded by the Interface statement's full span and End Interface. Their
    /// bases come from Inherits lines, read here through decl.Inherits.
    /// </summary>
    public InterfaceDeclarationModel(VBSyntax.InterfaceBlockSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : base(decl, decl.InterfaceStatement.Identifier, decl.InterfaceStatement.FullSpan, decl.EndInterfaceStatement.Span,
        decl.InterfaceStatement.Modifiers, null, null, context, document) {
        SetKind(CodeElementKind.Interface);
        BaseTypeName = string.Empty;

        var impl = decl.Inherits;
        if (impl.Count > 0) {
            // One Inherits line can list several types, so the nested loops flatten them in order.
            // For example, "Inherits IA, IB" followed by "Inherits IC" yields IA, IB, IC.
            foreach (VBSyntax.InheritsStatementSyntax inh in decl.Inherits) {
                foreach (VBSyntax.TypeSyntax typeSyntax in inh.Types)
                    GetInterfaces().Add(typeSyntax.ToString());
            }
        }
    }
}
