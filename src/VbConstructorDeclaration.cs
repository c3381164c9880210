using System;
using SyvoRix.CodeSMART.Helpers.UI;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// The VB constructor declaration
/// </summary>
internal sealed class VbConstructorDeclaration : MemberSignature
{
  /// <summary>
  /// Initializes a new instance of the VbConstructorDeclaration class.
  /// </summary>
  /// <param name="constructorBlock">The constructor block.</param>
  /// <param name="context">The code model context.</param>
  /// <param name="document">The editor document.</param>
  public VbConstructorDeclaration(Microsoft.CodeAnalysis.VisualBasic.Syntax.ConstructorBlockSyntax constructorBlock, CodeModelContext context, EditorDocumentBase document)
    : base(constructorBlock, constructorBlock.SubNewStatement.NewKeyword.Text, constructorBlock.SubNewStatement.NewKeyword.Span,
      constructorBlock.SubNewStatement.FullSpan, constructorBlock.EndSubStatement.Span, constructorBlock.SubNewStatement.Modifiers,
      constructorBlock.SubNewStatement.ParameterList, context, document)
  {
    // The display text is the name joined to the label with no separator.
    this.SetKind(CodeElementKind.Constructor);
    // For a constructor the name is the New keyword text, so the text reads like "New" followed by
    // the label.
    this.SetText(string.Format("{0}{1}", this.GetName(), this.GetLabel()));
  }

  /// <summary>
  /// C# constructor: named after the class, its body between the braces.
  /// </summary>
  public VbConstructorDeclaration(Microsoft.CodeAnalysis.CSharp.Syntax.ConstructorDeclarationSyntax constructor, CodeModelContext context, EditorDocumentBase document)
    : base(constructor, constructor.Identifier.Text, constructor.Identifier.Span,
      constructor.Body == null ? (SyntaxToken?)null : constructor.Body.OpenBraceToken,
      constructor.Body == null ? (SyntaxToken?)null : constructor.Body.CloseBraceToken,
      constructor.Modifiers, constructor.ParameterList, context, document)
  {
    this.SetKind(CodeElementKind.Constructor);
    this.SetText(string.Format("{0}{1}", this.GetName(), this.GetLabel()));
  }
}
