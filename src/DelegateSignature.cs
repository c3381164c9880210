/*
 * Builds a code-model element for a delegate declaration from either C# or Visual Basic Roslyn
 * syntax. The private constructor seeds the name, span, text and kind from the identifier token.
 * Each public constructor then collects parameter name/type pairs and stores their joined types in
 * parentheses as the parameter text. It then rewrites the display text, placing the return type
 * where that language puts it.
 */
using System.Globalization;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using CSharpSyntax = Microsoft.CodeAnalysis.CSharp.Syntax;
using VBSyntax = Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>
/// I.e. public delegate void EventHandler(object sender, EventArgs e);
/// </summary>
internal sealed class DelegateSignature : TokenFlagWalker {
    /// <summary>
    /// This holds the parenthesized result of CodeTextHelpers.JoinTypeNames over _params. It is
    /// empty until a public constructor fills it.
    /// </summary>
    private string _paramStr;
    /// <summary>
    /// Holds name/type pairs in declaration order. Only the constructors add to it.
    /// </summary>
    private List<StringPair> _params = new List<StringPair>();

    private DelegateSignature(SyntaxNode node, SyntaxToken name, CodeModelContext context, EditorDocumentBase document)
        : base(node, context, document) {
        SetName(name.Text);
        // FullSpan includes the identifier's surrounding trivia, not just its characters.
        SetElementSpan(name.FullSpan);
        SetText(name.Text);
        SetKind(CodeElementKind.Delegate);
        SetParameterText(string.Empty);
    }

    public DelegateSignature(CSharpSyntax.DelegateDeclarationSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : this(decl, decl.Identifier, context, document) {
        if (decl.ParameterList != null) {
            foreach (var p in decl.ParameterList.Parameters)
                _params.Add(new StringPair(p.Identifier.Text, p.Type.ToString()));
        }
        // This must run after the loop because it reads the collected pairs. An empty parameter
        // list still produces the parentheses around the empty result of JoinTypeNames.
        SetParameterText(string.Format(CultureInfo.InvariantCulture, "({0})", CodeTextHelpers.JoinTypeNames(Parameters())));

        // The inherited keyword field is reused to hold the return type text.
        if (decl.ReturnType != null)
            keyword = decl.ReturnType.ToString();

        // When there is a return type, the text takes C# order, for example "void
        // EventHandler(...)". Otherwise the bare name set by the private constructor stays.
        if (keyword != null && keyword.Length > 0)
            SetText(string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}", keyword, GetName(), ParameterText()));
    }

    public DelegateSignature(
        VBSyntax.DelegateStatementSyntax decl, CodeModelContext context, EditorDocumentBase document)
        : this(decl, decl.Identifier, context, document) {
        if (decl.ParameterList != null) {
            foreach (var p in decl.ParameterList.Parameters) {
                // A parameter without an As clause is stored with an empty type string instead of
                // being skipped.
                _params.Add(new StringPair(
                                p.Identifier.Identifier.Text,
                                p.AsClause == null ? string.Empty : p.AsClause.Type.ToString()));
            }
        }
        SetParameterText(string.Format(CultureInfo.InvariantCulture, "({0})", CodeTextHelpers.JoinTypeNames(Parameters())));

        // A delegate with an As clause is shown in VB order as "Name(...) As Type". Without one,
        // it is shown as "Name(...)", and keyword keeps its prior value.
        var typeSyntax = decl.AsClause;
        if (typeSyntax != null) {
            keyword = typeSyntax.Type.ToString();
            SetText(string.Format(CultureInfo.InvariantCulture, "{0}{1} As {2}", GetName(), ParameterText(), keyword));
        } else {
            SetText(string.Format(CultureInfo.InvariantCulture, "{0}{1}", GetName(), ParameterText()));
        }
    }

    public List<StringPair> Parameters() {
        return _params;
    }

    public string ParameterText() {
        return _paramStr;
    }

    public void SetParameterText(string value) {
        _paramStr = value;
    }
}
