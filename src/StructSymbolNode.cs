/*
 * Wraps a C# struct or a Visual Basic Structure declaration as a TypeDeclarationWrapper node of
 * kind Struct, with BaseTypeName set to empty in both constructors.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// Struct / Structure declaration node.
/// </summary>
internal sealed class StructSymbolNode : TypeDeclarationWrapper
{
  public StructSymbolNode(StructDeclarationSyntax stDecl, CodeModelContext op, EditorDocumentBase gE) :
    base(stDecl, stDecl.Identifier, stDecl.OpenBraceToken, stDecl.CloseBraceToken, stDecl.Modifiers, stDecl.BaseList, op, gE)
  {
    SetKind(CodeElementKind.Struct);
    BaseTypeName = string.Empty;
  }

  /// <summary>
  /// Visual Basic passes its Implements clauses where C# passes its base list, and statement spans
  /// instead of brace tokens.
  /// </summary>
  public StructSymbolNode(StructureBlockSyntax stDecl, CodeModelContext op, EditorDocumentBase gE) :
    base(stDecl, stDecl.StructureStatement.Identifier, stDecl.StructureStatement.FullSpan, stDecl.EndStructureStatement.Span, stDecl.StructureStatement.Modifiers, null, stDecl.Implements, op, gE)
  {
    SetKind(CodeElementKind.Struct);
    BaseTypeName = string.Empty;
  }
}
