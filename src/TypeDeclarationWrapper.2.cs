using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;


/// <summary>
/// Code element of a type declaration with its base types.
/// </summary>
internal partial class TypeDeclarationWrapper : CodeElement2, CodeModelContext, IEventDeclaration
{
    /// <summary>
    /// The base type name.
    /// </summary>
    protected string BaseTypeName = "Object";

    /// <summary>
    /// The interfaces.
    /// </summary>
    private List<string> Interfaces = new List<string>();

    /// <summary>
    /// The children.
    /// </summary>
    private List<CodeElement2> Children = new List<CodeElement2>();

    /// <summary>
    /// The property types.
    /// </summary>
    private Dictionary<string, string> PropertyTypes = new Dictionary<string, string>();

    /// <summary>
    /// The method types.
    /// </summary>
    private Dictionary<string, string> MethodTypes = new Dictionary<string, string>();

    /// <summary>
    /// The elements.
    /// </summary>
    private List<HighlightNode> Elements = new List<HighlightNode>();

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeDeclarationWrapper"/> class.
    /// </summary>
    /// <param name="syntaxNode">The syntax node.</param>
    /// <param name="name">The name.</param>
    /// <param name="parent">The parent.</param>
    /// <param name="document">The document.</param>
    private TypeDeclarationWrapper(SyntaxNode syntaxNode, SyntaxToken name, CodeModelContext parent, EditorDocumentBase document)
        : base(syntaxNode, parent, document)
    {
        this.SetName(name.Text);
        this.SetElementSpan(name.Span);
        this.SetAccess(AccessModifier.Internal);
        this.SetText(name.Text);
        this.SetIsImplicit(true);
    }

    /// <summary>
    /// Gets the base type name.
    /// </summary>
    /// <returns>
    /// The string.
    /// </returns>
    public string GetBaseTypeName()
    {
        return BaseTypeName;
    }

    /// <summary>
    /// Gets the interfaces.
    /// </summary>
    /// <returns>
    /// The List string.
    /// </returns>
    public List<string> GetInterfaces()
    {
        return Interfaces;
    }

    /// <summary>
    /// Gets the members.
    /// </summary>
    /// <returns>
    /// The children.
    /// </returns>
    public List<CodeElement2> GetMembers()
    {
        return Children;
    }

    /// <summary>
    /// Gets the property types.
    /// </summary>
    /// <returns>
    /// The Dictionary string, string.
    /// </returns>
    public Dictionary<string, string> GetPropertyTypes()
    {
        return PropertyTypes;
    }

    /// <summary>
    /// Gets the method types.
    /// </summary>
    /// <returns>
    /// The Dictionary string, string.
    /// </returns>
    public Dictionary<string, string> GetMethodTypes()
    {
        return MethodTypes;
    }

    /// <summary>
    /// Gets the entries.
    /// </summary>
    /// <returns>
    /// The entries.
    /// </returns>
    public List<HighlightNode> GetEntries()
    {
        return Elements;
    }

    /// <summary>
    /// Sets the entries.
    /// </summary>
    /// <param name="entries">The entries.</param>
    public void SetEntries(List<HighlightNode> entries)
    {
        Elements = entries;
    }

    /// <summary>
    /// Reads the base list of a C# type declaration.
    /// </summary>
    /// <param name="baseList">The base list.</param>
    /// <param name="memberModel">The member model.</param>
    private void ReadBaseList(BaseListSyntax baseList, CodeModelContext memberModel)
    {
        if (baseList != null)
        {
            if (baseList.Types.Count > 0)
            {
                Dictionary<string, string> fieldNames = new Dictionary<string, string>();
                CodeModelContext currTag = memberModel;
                // Walks up the parent chain and stops at an ItemRegistry. For a repeated key, the
                // nearest entry is kept because the first one added wins.
                while (currTag != null)
                {
                    if (currTag is IInheritedMembers)
                    {
                        foreach (var oKV in (currTag as IInheritedMembers).GetSettings())
                        {
                            if (fieldNames.ContainsKey(oKV.Key) == false)
                            {
                                fieldNames.Add(oKV.Key, oKV.Value);
                            }
                        }
                    }

                    currTag = currTag is ItemRegistry ? null : (currTag as CodeElement2).GetParent();
                }

                // Only the first listed type can become the base class. Later types are always
                // interfaces. The first also counts as an interface when it is "I" plus an
                // uppercase letter: "IDisposable" is an interface, while "Item" becomes the base
                // type.
                for (int i = 0; i < baseList.Types.Count; i++)
                {
                    string name = baseList.Types[i].Type.ToString();
                    if (i > 0)
                    {
                        this.GetInterfaces().Add(name);
                    }
                    else if (name.StartsWith("I") && name.Length > 1 && char.IsUpper(name[1]))
                    {
                        this.GetInterfaces().Add(name);
                    }
                    else
                    {
                        BaseTypeName = name;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the inherits and implements statements of a Visual Basic type declaration.
    /// </summary>
    /// <param name="inherits">The inherits.</param>
    /// <param name="implements">The implements.</param>
    private void ReadVbInheritance(Microsoft.CodeAnalysis.SyntaxList<Microsoft.CodeAnalysis.VisualBasic.Syntax.InheritsStatementSyntax>? inherits, Microsoft.CodeAnalysis.SyntaxList<Microsoft.CodeAnalysis.VisualBasic.Syntax.ImplementsStatementSyntax>? implements)
    {
        // Only the first type of the first Inherits statement is used as the base type. Every
        // Implements type is added as an interface.
        if (inherits.HasValue)
        {
            if (inherits.Value.Count > 0)
            {
                if (inherits.Value[0].Types.Count > 0)
                {
                    BaseTypeName = inherits.Value[0].Types[0].ToString();
                }
            }
        }

        if (implements.HasValue)
        {
            if (implements.Value.Count > 0)
            {
                foreach (var imp in implements.Value)
                {
                    foreach (var part in imp.Types)
                    {
                        this.GetInterfaces().Add(part.ToString());
                    }
                }
            }
        }
    }
}
