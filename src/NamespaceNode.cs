/*
 * Builds a code-model node for a C# namespace declaration or a Visual Basic namespace block. It
 * records the node's name, name span and body span, and fills a map of import keys to targets that
 * it exposes through IInheritedMembers.GetSettings. GetMembers returns the field itself rather
 * than a copy, so every caller fills and reads one shared list.
 */
#region Our using

using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

#endregion

internal sealed class NamespaceNode : CodeModelElement, IInheritedMembers, CodeModelContext {
	#region Private Properties

	private List<CodeModelElement> members = new List<CodeModelElement>();
	/// <summary>
	/// Maps an alias or imported name to the namespace it stands for. Both public constructors
	/// first add the namespace's own name, mapped to itself.
	/// </summary>
	private Dictionary<string, string> imports = new Dictionary<string, string>();

	#endregion Private Properties

	#region Constructor

	private NamespaceNode(SyntaxNode node, string name, TextSpan span, CodeModelContext context, EditorDocumentBase document) : base(node, context, document) {
		SetName(name);
		SetElementSpan(span);
		SetText(name);
	}

	public NamespaceNode(NamespaceDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document) : this(node, node.Name.ToString(), node.Name.Span, context, document) {
		SetBodySpanFromTextSpans(node.OpenBraceToken, node.CloseBraceToken);
		// The namespace name is added before the using directives are read. A directive whose key
		// equals that name is then skipped by the ContainsKey check below instead of throwing on a
		// duplicate key.
		imports.Add(node.Name.ToString(), node.Name.ToString());
		foreach (var child in node.ChildNodes()) {
			if (child is UsingDirectiveSyntax) {
				var usingDirective = child as UsingDirectiveSyntax;
				if (usingDirective != null) {
					var target = usingDirective.Name.ToString();
					// An aliased directive is keyed by its alias, so "using IO = System.IO;" adds
					// key "IO" with target "System.IO". An unaliased directive uses its name as
					// both key and target. For duplicate keys the first entry wins.
					var key = usingDirective.Alias == null ? target : usingDirective.Alias.Name.Identifier.Text;
					if (!imports.ContainsKey(key)) {
						imports.Add(key, target);
					}
				}
			}
		}
		SetKind(CodeElementKind.Namespace);
	}

	public NamespaceNode(NamespaceBlockSyntax node, CodeModelContext context, EditorDocumentBase document) : this(node, node.NamespaceStatement.Name.ToString(), node.NamespaceStatement.Name.Span, context, document) {
		SetBodySpanFromTextSpans(node.NamespaceStatement.FullSpan, node.EndNamespaceStatement.Span);
		// The VB form keys on the namespace name and collects no imports.
		imports.Add(node.NamespaceStatement.Name.ToString(), node.NamespaceStatement.Name.ToString());
		SetKind(CodeElementKind.Namespace);
	}

	#endregion Constructor

	#region CodeModelContext Members

	public List<CodeModelElement> GetMembers() {
		return members;
	}

	#endregion // CodeModelContext Members

	#region IInheritedMembers Members

	Dictionary<string, string> IInheritedMembers.GetSettings() {
		return imports;
	}

	#endregion IInheritedMembers
}
