/*
 * Models a member with a parameter list, built from either C# or Visual Basic syntax. Each
 * constructor sets the body span from the opening and closing tokens or spans, records one name
 * and type pair per parameter in order, and sets the label to the joined types in parentheses. It
 * also holds a list of highlight nodes that starts empty and is replaced whole by SetEntries.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

internal class MemberSignature : TokenizedCodeElement, IEventDeclaration
{
  private List<HighlightNode> _Entries = new List<HighlightNode>();

  public MemberSignature(SyntaxNode e, string name, TextSpan span, SyntaxToken? openToken, SyntaxToken? closeToken, SyntaxTokenList modifiers, CS.ParameterListSyntax parameters, CodeModelContext context, EditorDocumentBase document)
    : base(e, name, span, openToken, closeToken, modifiers, context, document)
  {
    // The body span has to be set here, because the base constructor only receives the tokens.
    SetBodySpanFromTextSpans(openToken, closeToken);
    if (parameters != null)
    {
      foreach (CS.ParameterSyntax parameter in parameters.Parameters)
      {
        tokens.Add(new StringPair(parameter.Identifier.Text, parameter.Type.ToString()));
      }
    }
    SetLabel(string.Format("({0})", CodeTextHelpers.JoinTypeNames(GetTokens())));
  }

  public MemberSignature(SyntaxNode e, string name, TextSpan span, TextSpan? openSpan, TextSpan? closeSpan, SyntaxTokenList modifiers, VB.ParameterListSyntax parameters, CodeModelContext context, EditorDocumentBase document)
    : base(e, name, span, openSpan, closeSpan, modifiers, context, document)
  {
    SetBodySpanFromTextSpans(openSpan, closeSpan);
    if (parameters != null)
    {
      foreach (VB.ParameterSyntax parameter in parameters.Parameters)
      {
        // A Visual Basic parameter with no As clause is recorded with an empty type.
        tokens.Add(new StringPair(parameter.Identifier.Identifier.Text, parameter.AsClause == null ? string.Empty : parameter.AsClause.Type.ToString()));
      }
    }
    SetLabel(string.Format("({0})", CodeTextHelpers.JoinTypeNames(GetTokens())));
  }

  public List<HighlightNode> GetEntries()
  {
    return _Entries;
  }

  public void SetEntries(List<HighlightNode> e)
  {
    // The list is stored by reference, so later changes made by the caller show through here.
    _Entries = e;
  }
}
