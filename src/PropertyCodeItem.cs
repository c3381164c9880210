/*
 * Code model element for a property or indexer built from C# or Visual Basic syntax. Each
 * constructor gives the base the name token, body delimiters and modifiers, marks the kind as
 * Property and clears the label. It then records any explicit interface implementation and builds
 * the display text. Where parameters exist they are applied first, because they fill the label
 * that the return-type step puts into the text. The explicit-interface data is exposed through the
 * IContainedSymbol members.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PropertyCodeItem : TokenizedCodeElement, CodeModelContext, IContainedSymbol, IEventDeclaration
{
    private bool isWritable;
    private bool isExplicitImplementation;
    private List<CodeModelElement> members = new List<CodeModelElement>();
    private List<HighlightNode> entries = new List<HighlightNode>();
    /// <summary>
    /// These stay empty unless an explicit interface specifier or an Implements clause is present.
    /// </summary>
    private string interfaceName = string.Empty;
    private string interfaceMemberName = string.Empty;

    /// <summary>
    /// C# property with an accessor list; the list's braces mark the body.
    /// </summary>
    public PropertyCodeItem(PropertyDeclarationSyntax el, AccessorListSyntax accessors, CodeModelContext context, EditorDocumentBase document)
        : base(el, el.Identifier.Text, el.Identifier.Span, accessors.OpenBraceToken, accessors.CloseBraceToken, el.Modifiers, context, document)
    {
        SetKind(CodeElementKind.Property);
        SetLabel(string.Empty);

        if (el.ExplicitInterfaceSpecifier != null)
        {
            try
            {
                // If ToString throws, the interface name stays empty while the member name and the
                // explicit flag are still set.
                interfaceName = el.ExplicitInterfaceSpecifier.Name.ToString();
            }
            catch { }
            interfaceMemberName = el.Identifier.Text;
            isExplicitImplementation = true;
        }

        ApplyReturnType(el.Type);
    }

    /// <summary>
    /// Expression-bodied C# property; it has no braces, so the body delimiters are null.
    /// </summary>
    public PropertyCodeItem(PropertyDeclarationSyntax el, ArrowExpressionClauseSyntax aes, CodeModelContext context, EditorDocumentBase document)
        : base(el, el.Identifier.Text, el.Identifier.Span, (SyntaxToken?)null, (SyntaxToken?)null, el.Modifiers, context, document)
    {
        SetKind(CodeElementKind.Property);
        SetLabel(string.Empty);

        if (el.ExplicitInterfaceSpecifier != null)
        {
            try
            {
                interfaceName = el.ExplicitInterfaceSpecifier.Name.ToString();
            }
            catch { }
            interfaceMemberName = el.Identifier.Text;
            isExplicitImplementation = true;
        }

        ApplyReturnType(el.Type);
    }

    /// <summary>
    /// C# indexer named by its "this" keyword. An indexer without an accessor list passes null
    /// delimiters through the ?. operators.
    /// </summary>
    public PropertyCodeItem(IndexerDeclarationSyntax el, CodeModelContext context, EditorDocumentBase document)
        : base(el, el.ThisKeyword.Text, el.ThisKeyword.Span, el.AccessorList?.OpenBraceToken, el.AccessorList?.CloseBraceToken, el.Modifiers, context, document)
    {
        SetKind(CodeElementKind.Property);
        SetLabel(string.Empty);

        if (el.ExplicitInterfaceSpecifier != null)
        {
            try
            {
                interfaceName = el.ExplicitInterfaceSpecifier.Name.ToString();
            }
            catch { }
            interfaceMemberName = el.ThisKeyword.Text;
            isExplicitImplementation = true;
        }

        // Parameters come before the return type because ApplyReturnType reads the label that
        // ApplyParameters sets.
        ApplyParameters(el.ParameterList);
        ApplyReturnType(el.Type);
    }

    /// <summary>
    /// Visual Basic property block; the body runs from the property statement's full span to the
    /// End Property statement.
    /// </summary>
    public PropertyCodeItem(PropertyBlockSyntax el, CodeModelContext context, EditorDocumentBase document)
        : base(el, el.PropertyStatement.Identifier.Text, el.PropertyStatement.Identifier.Span, (el.PropertyStatement).FullSpan, el.EndPropertyStatement.Span, el.PropertyStatement.Modifiers, context, document)
    {
        SetKind(CodeElementKind.Property);
        SetLabel(string.Empty);

        if (el.PropertyStatement.ImplementsClause != null)
        {
            try
            {
                // Only the first implemented member is used. FirstOrDefault gives null for an
                // empty list, and the resulting exception is swallowed, which leaves the earlier
                // values.
                interfaceName = el.PropertyStatement.ImplementsClause.InterfaceMembers.FirstOrDefault().Left.ToString();
                interfaceMemberName = el.PropertyStatement.ImplementsClause.InterfaceMembers.FirstOrDefault().Right.ToString();
                // In Visual Basic, an Implements member counts as explicit only when the property
                // is Private.
                isExplicitImplementation = GetAccess() == AccessModifier.Private;
            }
            catch { }
        }

        SetBodySpanFromTextSpans((el.PropertyStatement).FullSpan, el.EndPropertyStatement.Span);
        ApplyParameters(el.PropertyStatement.ParameterList);
        ApplyReturnType(el.PropertyStatement.AsClause as SimpleAsClauseSyntax);
    }

    /// <summary>
    /// A Visual Basic property statement with no block, so no body span is given.
    /// </summary>
    public PropertyCodeItem(PropertyStatementSyntax el, CodeModelContext context, EditorDocumentBase document)
        : base(el, el.Identifier.Text, el.Identifier.Span, (Microsoft.CodeAnalysis.Text.TextSpan?)null, (Microsoft.CodeAnalysis.Text.TextSpan?)null, el.Modifiers, context, document)
    {
        SetKind(CodeElementKind.Property);
        SetLabel(string.Empty);

        if (el.ImplementsClause != null)
        {
            try
            {
                interfaceName = el.ImplementsClause.InterfaceMembers.FirstOrDefault().Left.ToString();
                interfaceMemberName = el.ImplementsClause.InterfaceMembers.FirstOrDefault().Right.ToString();
                isExplicitImplementation = GetAccess() == AccessModifier.Private;
            }
            catch { }
        }

        ApplyParameters(el.ParameterList);
        ApplyReturnType(el.AsClause as SimpleAsClauseSyntax);
    }



    public bool IsWritable()
    {
        return isWritable;
    }

    public void SetWritable(bool val)
    {
        isWritable = val;
    }

    public List<CodeModelElement> GetMembers()
    {
        return members;
    }

    public List<HighlightNode> GetEntries()
    {
        return entries;
    }

    public void SetEntries(List<HighlightNode> val)
    {
        entries = val;
    }

    /// <summary>
    /// C# text is "type name label". For example, type int and name Count with an empty label give
    /// "int Count". When type is null, the keyword value already held is used; when that is empty,
    /// the text is the name alone and the label is dropped.
    /// </summary>
    private void ApplyReturnType(Microsoft.CodeAnalysis.CSharp.Syntax.TypeSyntax type)
    {
        if (type != null)
            keyword = type.ToString();

        if (keyword != null && keyword.Length > 0)
        {
            SetText(string.Format("{0} {1}{2}", keyword, GetName(), GetLabel()));
            return;
        }
        SetText(string.Format("{0}", GetName()));
    }

    /// <summary>
    /// Visual Basic text is "name label As type". For example, Item with label "[...]" and type
    /// String gives "Item[...] As String". Without an As clause the text is the name alone and the
    /// keyword is left unchanged.
    /// </summary>
    private void ApplyReturnType(SimpleAsClauseSyntax asClause)
    {
        if (asClause != null)
        {
            keyword = asClause.Type.ToString();
            SetText(string.Format("{0}{1} As {2}", GetName(), GetLabel(), keyword));
            return;
        }
        SetText(string.Format("{0}", GetName()));
    }

    /// <summary>
    /// Each parameter adds a (name, type) pair to the inherited token list, and the label wraps the
    /// joined types in brackets. With no parameters the label stays empty.
    /// </summary>
    private void ApplyParameters(BracketedParameterListSyntax parameterList)
    {
        if (parameterList != null && parameterList.Parameters.Count > 0)
        {
            foreach (var parameter in parameterList.Parameters)
                tokens.Add(new StringPair(parameter.Identifier.Text, parameter.Type.ToString()));
            SetLabel(string.Format("[{0}]", CodeTextHelpers.JoinTypeNames(GetTokens())));
        }
    }

    private void ApplyParameters(Microsoft.CodeAnalysis.VisualBasic.Syntax.ParameterListSyntax parameterList)
    {
        if (parameterList != null && parameterList.Parameters.Count > 0)
        {
            foreach (var parameter in parameterList.Parameters)
                tokens.Add(new StringPair(parameter.Identifier.Identifier.Text, parameter.AsClause == null ? string.Empty : parameter.AsClause.Type.ToString()));
            SetLabel(string.Format("[{0}]", CodeTextHelpers.JoinTypeNames(GetTokens())));
        }
    }

    /// <summary>
    /// Display name maps to the interface name, description to the interface member name, and
    /// availability to the explicit-implementation flag.
    /// </summary>
    string IContainedSymbol.GetDisplayName()
    {
        return interfaceName;
    }
    string IContainedSymbol.GetDescription()
    {
        return interfaceMemberName;
    }
    bool IContainedSymbol.IsAvailable()
    {
        return isExplicitImplementation;
    }
}
internal sealed partial class ListViewItemComparer : System.Collections.Generic.IComparer<System.Windows.Forms.ListViewItem>
{
    public ListViewItemComparer()
    {
    }
}
