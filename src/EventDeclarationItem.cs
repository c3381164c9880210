/*
 * Wraps an event declaration from C# or Visual Basic syntax as a code-model element. A private
 * constructor sets the name, span, display text and kind from the identifier. The public
 * constructors then apply modifiers through each language's modifier map, and the VB event-block
 * form also records a body span. Highlight entries are stored for callers to read and replace.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using CSharpSyntax = Microsoft.CodeAnalysis.CSharp.Syntax;
using VBSyntax = Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// I.e. public event MyDel MyEvent;
/// </summary>
internal sealed class EventDeclarationItem : TokenFlagWalker, IEventDeclaration {
    private string _eventText;
    private List<HighlightNode> _parts = new List<HighlightNode>();

    private EventDeclarationItem(SyntaxNode node, SyntaxToken name, CodeModelContext context, EditorDocumentBase document)
        : base(node, context, document) {
        SetName(name.Text);
        // Span excludes trivia, so the element span covers only the identifier's characters.
        SetElementSpan(name.Span);
        SetText(name.Text);
        SetKind(CodeElementKind.Event);
    }

    public EventDeclarationItem(CSharpSyntax.EventFieldDeclarationSyntax parentDecl,
        CSharpSyntax.VariableDeclaratorSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : this(decl, decl.Identifier, context, document) {
        // Modifiers are read from the enclosing field declaration because one event field
        // declaration can declare several events. Each declarator's item shares those modifiers.
        ApplyModifierTokens(parentDecl.Modifiers, CodeModelElement.CSharpModifierMap);
    }

    /// <summary>
    /// One liner - Public Event MyEvent As System.EventHandler
    /// </summary>
    public EventDeclarationItem(VBSyntax.EventStatementSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : this(decl, decl.Identifier, context, document) {
        ApplyModifierTokens(decl.Modifiers, CodeModelElement.VisualBasicModifierMap);
    }

    /// <summary>
    /// Event block with custom AddHandler, RemoveHandler and RaiseEvent accessors;
    /// the body spans from the event statement to End Event.
    /// </summary>
    public EventDeclarationItem(VBSyntax.EventBlockSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : this(decl, decl.EventStatement.Identifier, context, document) {
        ApplyModifierTokens(decl.EventStatement.Modifiers, CodeModelElement.VisualBasicModifierMap);
        // The body runs from the event statement's full span, leading trivia included, through End
        // Event, so it covers all the accessor blocks.
        SetBodySpanFromTextSpans(decl.EventStatement.FullSpan, decl.EndEventStatement.Span);
    }

    public string EventText() {
        return _eventText;
    }

    public List<HighlightNode> GetEntries() {
        return _parts;
    }

    /// <summary>
    /// Stores the caller's list reference, so later changes by the caller show up in GetEntries.
    /// </summary>
    public void SetEntries(List<HighlightNode> value) {
        _parts = value;
    }
}
