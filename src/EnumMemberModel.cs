using System.Collections.Generic;
using Microsoft.CodeAnalysis;

/// <summary>
/// Models one enum member or field. The mark tells a constant: enum members always are, fields are
/// when declared const (Const in Visual Basic).
/// </summary>
internal sealed partial class EnumMemberModel : TokenFlagWalker {
	private bool isMarked;

	// C#
	public EnumMemberModel(Microsoft.CodeAnalysis.CSharp.Syntax.EnumMemberDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document) : base(node, node.Identifier.Text, node.Span, context, document) {
		SetKind(CodeElementKind.Field);
		SetMarked(true);
	}

	// Vb.NET
	public EnumMemberModel(Microsoft.CodeAnalysis.VisualBasic.Syntax.EnumMemberDeclarationSyntax node, CodeModelContext context, EditorDocumentBase document) : base(node, node.Identifier.Text, node.Span, context, document) {
		SetKind(CodeElementKind.Field);
		// Only the VB constructor forces Public access; the C# one keeps whatever the base sets.
		SetAccess(AccessModifier.Public);
		SetMarked(true);
	}

	public bool IsMarked() {
		return isMarked;
	}

	public void SetMarked(bool value) {
		isMarked = value;
	}

	protected override void ApplyModifierTokens(Microsoft.CodeAnalysis.SyntaxTokenList tokens, Dictionary<string, CodeModelElement.ModifierKind> modifiers) {
		base.ApplyModifierTokens(tokens, modifiers);
		var enumerator = tokens.GetEnumerator();
		while (enumerator.MoveNext()) {
			var token = enumerator.Current;
			CodeModelElement.ModifierKind kind;
			// A token is only checked when its text is a known modifier key; other tokens are
			// skipped.
			if (modifiers.TryGetValue(token.Text, out kind)) {
				if (kind == CodeModelElement.ModifierKind.Const) {
					SetMarked(true);
				}
			}
		}
	}
}
