/*
 * Declares method-related editor types: a hidden format for the CS14MethodPrvDefClassification
 * classification, a marker tag whose type name carries a confidence level, its level-3 subclass,
 * and FunctionNode, which wraps C# and Visual Basic method syntax. FunctionNode builds its display
 * text from name, label and return type, and records the first implemented interface member, which
 * it exposes through IContainedSymbol.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// No colors are set, and UserVisible(false) keeps the format out of the user's font and color
/// list.
/// </summary>
[Export(typeof(EditorFormatDefinition))]
[ClassificationType(ClassificationTypeNames = "CS14MethodPrvDefClassification")]
[Name("CS14MethodPrvDefClassificationFormat")]
[Order(After = "High Priority")]
[UserVisible(false)]
internal sealed class MethodPrivateClassificationFormat : ClassificationFormatDefinition
{
}

internal class ProFindMarkerTag : Microsoft.VisualStudio.Text.Tagging.TextMarkerTag
{
  /// <summary>
  /// The level is formatted into the marker type name, so 3 gives CS14ProFind3.
  /// </summary>
  public ProFindMarkerTag(int confidenceLevel) :
    base(string.Format("CS14ProFind{0}", confidenceLevel))
  {
  }
}

internal sealed class ProFindLevel3Tag : ProFindMarkerTag
{
  public ProFindLevel3Tag() :
    base(3)
  {
  }
}

internal sealed class FunctionNode : MemberSignature, IContainedSymbol
{
  /// <summary>
  /// True only when an implemented interface member was read from a Private method, or for any C#
  /// explicit implementation.
  /// </summary>
  private bool _implementsClausePrivate = false;
  private string _vbIC_InterfaceType_ = string.Empty;
  private string _vbIC_InterfaceMember_ = string.Empty;

  public FunctionNode(
    Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodBlockSyntax meDecl,
    CodeModelContext op, EditorDocumentBase gE) :
    base(meDecl,
        meDecl.SubOrFunctionStatement.Identifier.Text, meDecl.SubOrFunctionStatement.Identifier.Span,
        meDecl.SubOrFunctionStatement.FullSpan, meDecl.EndSubOrFunctionStatement.Span,
        meDecl.SubOrFunctionStatement.Modifiers,
        meDecl.SubOrFunctionStatement.ParameterList,
        op, gE)
  {
    SetKind(CodeElementKind.Function);

    // Only the first Implements entry is kept: for Implements IRunner.Start, Left gives IRunner
    // and Right gives Start. An empty entry list makes FirstOrDefault return null; the exception
    // is swallowed, leaving empty strings.
    if (meDecl.SubOrFunctionStatement.ImplementsClause != null)
    {
      try
      {
        this._vbIC_InterfaceType_ = meDecl.SubOrFunctionStatement.ImplementsClause.InterfaceMembers.FirstOrDefault().Left.ToString();
        this._vbIC_InterfaceMember_ = meDecl.SubOrFunctionStatement.ImplementsClause.InterfaceMembers.FirstOrDefault().Right.ToString();
        this._implementsClausePrivate = this.GetAccess() == AccessModifier.Private;
      }
      catch
      {
      }
    }

    _lineAddendum(meDecl.SubOrFunctionStatement.AsClause);
  }

  /// <summary>
  /// A bare method statement has no body, so both span arguments are null.
  /// </summary>
  public FunctionNode(
    Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodStatementSyntax meDecl,
    CodeModelContext op, EditorDocumentBase gE) :
    base(meDecl, meDecl.Identifier.Text, meDecl.Identifier.Span, null, null, meDecl.Modifiers,
    meDecl.ParameterList,
        op, gE)
  {
    SetKind(CodeElementKind.Function);

    if (meDecl.ImplementsClause != null)
    {
      try
      {
        this._vbIC_InterfaceType_ = meDecl.ImplementsClause.InterfaceMembers.FirstOrDefault().Left.ToString();
        this._vbIC_InterfaceMember_ = meDecl.ImplementsClause.InterfaceMembers.FirstOrDefault().Right.ToString();
        this._implementsClausePrivate = this.GetAccess() == AccessModifier.Private;
      }
      catch
      {
      }
    }

    _lineAddendum(meDecl.AsClause);
  }

  /// <summary>
  /// C# method: the return type goes first in the text ("void Name(int)"); an explicit interface
  /// implementation records the interface and member names.
  /// </summary>
  public FunctionNode(
    Microsoft.CodeAnalysis.CSharp.Syntax.MethodDeclarationSyntax meDecl,
    CodeModelContext op, EditorDocumentBase gE) :
    base(meDecl, meDecl.Identifier.Text, meDecl.Identifier.Span,
        meDecl.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : meDecl.Body.OpenBraceToken,
        meDecl.Body == null ? (Microsoft.CodeAnalysis.SyntaxToken?)null : meDecl.Body.CloseBraceToken,
        meDecl.Modifiers, meDecl.ParameterList, op, gE)
  {
    SetKind(CodeElementKind.Function);

    if (meDecl.ExplicitInterfaceSpecifier != null)
    {
      this._vbIC_InterfaceType_ = meDecl.ExplicitInterfaceSpecifier.Name.ToString();
      this._vbIC_InterfaceMember_ = meDecl.Identifier.Text;
      // C# explicit implementations count as private without checking access.
      this._implementsClausePrivate = true;
    }

    keyword = meDecl.ReturnType.ToString();
    this.SetText(string.Format("{0} {1}{2}", keyword, GetName(), GetLabel()));
  }

  /// <summary>
  /// Visual Basic text puts the type last: name, label, then As and the type, or only name and
  /// label when there is no As clause.
  /// </summary>
  private void _lineAddendum(Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleAsClauseSyntax meDecl)
  {
    if (meDecl != null)
    {
      keyword = meDecl.Type.ToString();

      this.SetText(string.Format("{0}{1} As {2}", GetName(), GetLabel(), keyword));
    }
    else
    {
      this.SetText(string.Format("{0}{1}", GetName(), GetLabel()));
    }
  }

  /// <summary>
  /// The three IContainedSymbol members expose the interface type, the member name and the flag
  /// above.
  /// </summary>
  string IContainedSymbol.GetDisplayName()
  {
    return _vbIC_InterfaceType_;
  }

  string IContainedSymbol.GetDescription()
  {
    return _vbIC_InterfaceMember_;
  }

  bool IContainedSymbol.IsAvailable()
  {
    return _implementsClausePrivate;
  }
}
