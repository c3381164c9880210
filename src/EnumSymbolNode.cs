/*
 * Wraps a C# or Visual Basic enum declaration as a TypeDeclarationWrapper node of kind Enum;
 * neither constructor passes a base list.
 */
using System;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// Enum declaration node.
/// </summary>
internal sealed class EnumSymbolNode : TypeDeclarationWrapper
{
  public EnumSymbolNode(EnumDeclarationSyntax enDecl, CodeModelContext op, EditorDocumentBase gE) :
    base(enDecl, enDecl.Identifier, enDecl.OpenBraceToken, enDecl.CloseBraceToken, enDecl.Modifiers, null, op, gE)
  {
    SetKind(CodeElementKind.Enum);
  }

  /// <summary>
  /// Visual Basic has no braces, so the Enum statement's full span and the End Enum statement's
  /// span take the place of the C# open and close brace tokens.
  /// </summary>
  public EnumSymbolNode(EnumBlockSyntax enDecl, CodeModelContext op, EditorDocumentBase gE) :
    base(enDecl, enDecl.EnumStatement.Identifier, enDecl.EnumStatement.FullSpan, enDecl.EndEnumStatement.Span, enDecl.EnumStatement.Modifiers, null, null, op, gE)
  {
    SetKind(CodeElementKind.Enum);
  }
}
