/*
 * Builds one-line display texts for code-model elements: type headers with their base list, method
 * and property signatures, enum members and events. Each method starts from GetModifierList and
 * then orders type and name by language: Visual Basic gives "Name As Type", others "Type Name".
 * Exceptions are swallowed. FormatSignature returns whatever it built so far, and the other
 * methods return an empty string.
 */
#region Our using

using System.Text;

#endregion

internal sealed class SignatureFormatter {
	public SignatureFormatter() {}

	/// <summary>
	/// Only type declarations produce text, and kind, first and second are not read. Trace: access
	/// "public", kind "class", name "Foo", base "Bar" and interface "IBaz" give "public class Foo:
	/// Bar, IBaz".
	/// </summary>
	public string FormatDescription(CodeModelElement element, CodeContextKind kind, string first, string second) {
		try {
			var typeDeclaration = element as TypeDeclarationWrapper;
			if (typeDeclaration != null) {
				var builder = new StringBuilder(GetModifierList(element));
				builder.Append(typeDeclaration.GetKindText());
				builder.Append(' ');
				builder.Append(typeDeclaration.GetName());
				var bases = new StringBuilder();
				if (typeDeclaration.GetBaseTypeName().Length > 0) {
					bases.Append(": ");
					bases.Append(typeDeclaration.GetBaseTypeName());
				}
				foreach (string name in typeDeclaration.GetInterfaces()) {
					// The first entry opens the list with ": ", whether it is the base type or an
					// interface. A type with only interfaces gets ": IBaz".
					bases.Append(bases.Length == 0 ? ": " : ", ");
					bases.Append(name);
				}
				builder.Append(bases);
				return builder.ToString();
			}
		} catch {
			// ignored
		}
		return string.Empty;
	}

	public string FormatSignature(CodeModelElement element, CodeContextKind kind, string text) {
		var builder = new StringBuilder();
		try {
			builder.Append(GetModifierList(element));
			// Kinds not listed below produce only the modifier text.
			switch (element.GetKind()) {
				case CodeElementKind.Function:
				case CodeElementKind.Constructor:
				case CodeElementKind.Destructor:
				case CodeElementKind.DeclareDecl: {
					var method = element as MemberSignature;
					var container = string.Empty;
					var contained = element as IContainedSymbol;
					if (contained != null && contained.GetDisplayName().Length > 0) {
						// The container prefix ends with a dot, e.g. a display name "Outer" gives
						// "Outer." before the member name.
						container = $"{contained.GetDisplayName()}.";
					}
					// Visual Basic puts container, name and label first and the keyword after " As
					// ". With keyword "Integer" the text ends in " As Integer"; an empty keyword
					// drops the " As ".
					if (method.GetContext().GetTagParser() == LanguageKind.VisualBasic) {
						builder.Append(container);
						builder.Append(method.GetName());
						builder.Append(method.GetLabel());
						if (method.GetKeyword().Length > 0) {
							builder.Append(" As ");
						}
						builder.Append(method.GetKeyword());
					} else {
						builder.Append(method.GetKeyword());
						if (method.GetKeyword().Length > 0) {
							builder.Append(' ');
						}
						builder.Append(container);
						builder.Append(method.GetName());
						builder.Append(method.GetLabel());
					}
					break;
				}
				case CodeElementKind.Property: {
					var property = element as PropertyCodeItem;
					var container = string.Empty;
					IContainedSymbol contained = property;
					if (contained != null && contained.GetDisplayName().Length > 0) {
						container = $"{contained.GetDisplayName()}.";
					}
					if (property.GetContext().GetTagParser() == LanguageKind.VisualBasic) {
						builder.Append(container);
						builder.Append(property.GetName());
						if (property.GetKeyword().Length > 0) {
							builder.Append(" As ");
						}
						builder.Append(property.GetKeyword());
					} else {
						builder.Append(property.GetKeyword());
						if (property.GetKeyword().Length > 0) {
							builder.Append(' ');
						}
						builder.Append(container);
						builder.Append(property.GetName());
					}
					break;
				}
			}
		} catch {
			// ignored
		}
		return builder.ToString();
	}

	/// <summary>
	/// Uses the same Name As Type or Type Name layout as properties, without a container prefix.
	/// </summary>
	public string FormatEnumMember(CodeModelElement element) {
		try {
			var enumMember = element as EnumMemberModel;
			if (enumMember != null) {
				var builder = new StringBuilder(GetModifierList(element));
				if (element.GetContext().GetTagParser() == LanguageKind.VisualBasic) {
					builder.Append(enumMember.GetName());
					if (enumMember.GetKeyword().Length > 0) {
						builder.Append(" As ");
					}
					builder.Append(enumMember.GetKeyword());
				} else {
					builder.Append(enumMember.GetKeyword());
					if (enumMember.GetKeyword().Length > 0) {
						builder.Append(' ');
					}
					builder.Append(enumMember.GetName());
				}
				return builder.ToString();
			}
		} catch {
			// ignored
		}
		return string.Empty;
	}

	public string FormatVariable(CodeModelElement element) {
		try {
			// Handles only event declarations and shows modifiers and name, with no type.
			var eventItem = element as EventDeclarationItem;
			if (eventItem != null) {
				var builder = new StringBuilder(GetModifierList(element));
				builder.Append(eventItem.GetName());
				return builder.ToString();
			}
		} catch {
			// ignored
		}
		return string.Empty;
	}

	/// <summary>
	/// For example, access "private" on a static C# member gives "private static ". Empty access
	/// text adds no space, and a trailing space is left for the part that follows.
	/// </summary>
	private string GetModifierList(CodeModelElement element) {
		var builder = new StringBuilder(element.GetAccessText());
		if (builder.Length > 0) {
			builder.Append(' ');
		}
		if (element.GetIsStatic()) {
			builder.Append(element.GetContext().GetTagParser() == LanguageKind.VisualBasic ? "Shared " : "static ");
		}
		return builder.ToString();
	}
}
