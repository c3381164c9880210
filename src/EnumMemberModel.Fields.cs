/*
 * Builds field entries of the code model from C# and Visual Basic field declarations, one model
 * per declared variable or identifier. Each constructor hands the variable's own name and span to
 * the base, sets the kind to Field, applies the declaration's modifier tokens through that
 * language's modifier map, widens the element span to the whole declaration, and records the
 * declared type text in keyword.
 */
using System.Diagnostics.CodeAnalysis;
using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

internal sealed partial class EnumMemberModel : TokenFlagWalker
{
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EnumMemberModel(CS.FieldDeclarationSyntax declaration, CS.VariableDeclaratorSyntax declarator, CodeModelContext parent, EditorDocumentBase document)
        : base(declarator, declarator.Identifier.Text, declarator.Span, parent, document)
    {
        SetKind(CodeElementKind.Field);
        ApplyModifierTokens(declaration.Modifiers, CodeModelElement.CSharpModifierMap);
        SetElementSpan(CodeTextHelpers.GetNodeSpan(declaration));
        keyword = declaration.Declaration.Type.ToString();
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EnumMemberModel(VB.FieldDeclarationSyntax declaration, VB.VariableDeclaratorSyntax declarator, VB.ModifiedIdentifierSyntax identifier, CodeModelContext parent, EditorDocumentBase document)
        : base(identifier, identifier.Identifier.Text, identifier.Span, parent, document)
    {
        SetKind(CodeElementKind.Field);
        // Visual Basic fields whose parent is not a StructSymbolNode get Private set first, before
        // ApplyModifierTokens handles the declaration's modifiers.
        if (!(parent is StructSymbolNode))
        {
            SetAccess(AccessModifier.Private);
        }
        ApplyModifierTokens(declaration.Modifiers, CodeModelElement.VisualBasicModifierMap);
        SetElementSpan(CodeTextHelpers.GetNodeSpan(declaration));
        // Only a simple As clause supplies the type text; with no clause or another form, such as
        // As New, keyword is not set here.
        if (declarator.AsClause != null)
        {
            VB.SimpleAsClauseSyntax asClause = declarator.AsClause as VB.SimpleAsClauseSyntax;
            if (asClause != null)
            {
                keyword = asClause.Type.ToString();
            }
        }
    }
}
