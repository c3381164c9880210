/*
 * Wraps a C# class declaration, or a Visual Basic class or module block, as a type element. Each
 * constructor passes the base the syntax node, name token, body bounds, modifiers and inheritance
 * lists, then sets the kind.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

internal sealed class TypeDeclarationElement : TypeDeclarationWrapper
{
    public TypeDeclarationElement(ClassDeclarationSyntax syntax, CodeModelContext context, EditorDocumentBase document) :
        base(syntax, syntax.Identifier, syntax.OpenBraceToken, syntax.CloseBraceToken, syntax.Modifiers,
        syntax.BaseList, context, document)
    {
        this.SetKind(CodeElementKind.Class);
    }

    /// <summary>
    /// Visual Basic has no braces, so the header's full span and the end statement's span stand for
    /// the body bounds, and the Inherits and Implements lists go in as separate values.
    /// </summary>
    public TypeDeclarationElement(ClassBlockSyntax syntax, CodeModelContext context, EditorDocumentBase document) :
        base(syntax, syntax.ClassStatement.Identifier, syntax.ClassStatement.FullSpan, syntax.EndClassStatement.Span,
        syntax.ClassStatement.Modifiers, new SyntaxList<InheritsStatementSyntax>?(syntax.Inherits),
        new SyntaxList<ImplementsStatementSyntax>?(syntax.Implements),
        context, document)
    {
        this.SetKind(CodeElementKind.Class);
    }

    /// <summary>
    /// Modules get kind Module, which the icon layer shows with the class icon.
    /// </summary>
    public TypeDeclarationElement(ModuleBlockSyntax syntax, CodeModelContext context, EditorDocumentBase document) :
        base(syntax, syntax.ModuleStatement.Identifier, syntax.ModuleStatement.FullSpan,
        syntax.EndModuleStatement.Span, syntax.ModuleStatement.Modifiers,
        new SyntaxList<InheritsStatementSyntax>?(syntax.Inherits), new SyntaxList<ImplementsStatementSyntax>?(syntax.Implements),
        context, document)
    {
        this.SetKind(CodeElementKind.Module);
    }
}
