using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

internal partial class TypeDeclarationWrapper : CodeModelElement, CodeModelContext, IEventDeclaration {
  /// <summary>
  /// Wraps a C# or Visual Basic type declaration. Both constructors first chain to the shared
  /// constructor with the node, identifier, parent and document. They then apply the modifiers
  /// through that language's map, set the body span from its start and end markers, and read the
  /// inheritance. C# supplies brace tokens and a base list, while Visual Basic supplies text spans
  /// and optional Inherits and Implements lists.
  /// </summary>
  [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
  public TypeDeclarationWrapper(SyntaxNode node, SyntaxToken identifier, SyntaxToken openBrace, SyntaxToken closeBrace, SyntaxTokenList modifiers, BaseListSyntax baseList, CodeModelContext parent, EditorDocumentBase document) : this(node, identifier, parent, document) {
    // The C# map is used here and the Visual Basic map below, so the same modifier handling reads
    // tokens per language.
    ApplyModifierTokens(modifiers, CodeModelElement.CSharpModifierMap);
    SetBodySpanFromTextSpans(openBrace, closeBrace);
    ReadBaseList(baseList, parent);
  }

  [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
  public TypeDeclarationWrapper(SyntaxNode node, SyntaxToken identifier, TextSpan bodyStart, TextSpan bodyEnd, SyntaxTokenList modifiers, SyntaxList<InheritsStatementSyntax>? inherits, SyntaxList<ImplementsStatementSyntax>? implements, CodeModelContext parent, EditorDocumentBase document) : this(node, identifier, parent, document) {
    ApplyModifierTokens(modifiers, CodeModelElement.VisualBasicModifierMap);
    SetBodySpanFromTextSpans(bodyStart, bodyEnd);
    // The nullable lists are forwarded exactly as given.
    ReadVbInheritance(inherits, implements);
  }
}
