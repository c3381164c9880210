/*
 * Builds a C# code model and its code-flow highlight blocks from Roslyn syntax trees. ParseText
 * parses the text with the compilation symbols of the project's active configuration. ProcessTree
 * rebuilds the file root's map of using names. GetSyntaxNodes supplies the top-level members, and
 * BuildItem turns one node into an element, handing its child nodes back through childsTopLevel
 * for the caller to visit. Each element built through appendElement goes to _MountCodeFlow, which
 * adds the element's own block with _MountOwnCodeFlowBlock and then walks the member's statements
 * with the recursive _MountInnerCodeFlowBlocks. The three lookup tables are shared by these steps
 * and are only read after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.Text;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

/// <summary>
/// The two constructors differ only in whether the parser starts from a file path or from an open
/// text buffer; both install the same node tracker, so a change to one belongs in the other.
/// </summary>
internal sealed class CSharpCodeFlowParser : BackgroundParser
{
    /// <summary>
    /// Used only as an exclusion set: attribute lists are added as children of an element unless
    /// the element's kind is one of these.
    /// </summary>
    private HashSet<CodeElementKind> _outlineSupported = new HashSet<CodeElementKind> { 
        CodeElementKind.Namespace, 
        CodeElementKind.NotSet, 
        CodeElementKind.PropertyAccessor
    };

    /// <summary>
    /// A syntax kind missing from this table gets no highlight block at all, neither as a member in
    /// _MountOwnCodeFlowBlock nor as a statement in _MountInnerCodeFlowBlocks. Else, catch, finally
    /// and case never get blocks of their own; they appear only as preview markers on the block of
    /// their if, try or switch.
    /// </summary>
    private Dictionary<Microsoft.CodeAnalysis.CSharp.SyntaxKind, CommentCategory> _kHighlightBlocks = new Dictionary<Microsoft.CodeAnalysis.CSharp.SyntaxKind, CommentCategory>
    {
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ClassDeclaration, CommentCategory.Type },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.InterfaceDeclaration, CommentCategory.Type },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.StructDeclaration, CommentCategory.Type },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.EnumDeclaration, CommentCategory.Type },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ConstructorDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.DestructorDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.PropertyDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.IndexerDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.OperatorDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ConversionOperatorDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.MethodDeclaration, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ParenthesizedLambdaExpression, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.AnonymousMethodExpression, CommentCategory.Method },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.GetAccessorDeclaration, CommentCategory.Accessor },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.SetAccessorDeclaration, CommentCategory.Accessor },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.IfStatement, CommentCategory.If },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.SwitchStatement, CommentCategory.Switch },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ForEachStatement, CommentCategory.ForEach },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ForStatement, CommentCategory.For },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.WhileStatement, CommentCategory.While },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.DoStatement, CommentCategory.Do },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.UsingStatement, CommentCategory.Using },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.TryStatement, CommentCategory.Try }
    };

    /// <summary>
    /// Labels for blocks of inner statements. Kinds without an entry here end up with a null label,
    /// because TryGetValue overwrites the empty-string default it is given.
    /// </summary>
    private Dictionary<Microsoft.CodeAnalysis.CSharp.SyntaxKind, string> _kOutlineStatements = new Dictionary<Microsoft.CodeAnalysis.CSharp.SyntaxKind, string>
    {
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ParenthesizedLambdaExpression, "λ" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.AnonymousMethodExpression, "anon" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.GetAccessorDeclaration, "get" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.SetAccessorDeclaration, "set" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.IfStatement, "if" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.SwitchStatement, "switch" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ForEachStatement, "foreach" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ForStatement, "for" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.WhileStatement, "while" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.DoStatement, "do" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.UsingStatement, "using" },
        { Microsoft.CodeAnalysis.CSharp.SyntaxKind.TryStatement, "try" },
    };

    public CSharpCodeFlowParser(string path, EditorDocumentBase options)
        : base(path, options)
    {
        // The visitor receives the document's current and pending markers.
        SetNodeTracker(new ContextLinesVisitor(options.GetMarkers(), options.GetPendingMarkers()));
    }

    public CSharpCodeFlowParser(ITextBuffer buffer, EditorDocumentBase options) :
        base(buffer, options)
    {
        SetNodeTracker(new ContextLinesVisitor(options.GetMarkers(), options.GetPendingMarkers()));
    }

    #region Implement abstract methods from ancestor

    /// <summary>
    /// With no owner or no project item, defines stays null and the text is parsed with no
    /// conditional symbols. The language version is fixed at C# 6 and documentation comments are
    /// parsed.
    /// </summary>
    protected override SyntaxTree ParseText(string text)
    {
        List<string> defines = null;
        // get project active configuration "Conditional compilation symbols" and pass them to roslyn
        if (GetOwner() != null && GetOwner().GetProjectItem() != null)
        {
            defines = new List<string>();
            EnvDTE.Properties projp = null;
            // Any exception while reading the active configuration leaves projp null, so the text
            // is parsed with an empty, non-null symbol list.
            try
            {
                // Cs-Project
                projp = GetOwner().GetProjectItem().ContainingProject.ConfigurationManager.ActiveConfiguration.Properties;
            }
            catch
            {
            }
            // CS-project
            if (projp != null)
            {
                // Each property read has its own try, so one property that throws does not stop
                // the rest from being read.
                foreach (EnvDTE.Property prop in projp)
                {
                    try {
                        if (prop.Name.Equals("DefineConstants"))
                        {
                            // "DEBUG;TRACE"
                            string dlist = prop.Value as string;
                            if (dlist != null && dlist.Length > 0)
                            {
                                // "DEBUG;TRACE" gives DEBUG and TRACE. Commas split too, so "A, B"
                                // gives "A" and " B". Entries made only of whitespace are dropped,
                                // and the string that is added is the untrimmed entry.
                                foreach (string define in dlist.Split(new Char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    if (define.Trim().Length > 0)
                                    {
                                        defines.Add(define);
                                    }
                                }
                            }
                        }
                        else if (prop.Name.Equals("DefineDebug"))
                        {
                            // A true/false flag property adds the symbol only when it is true.
                            if (Convert.ToBoolean(prop.Value))
                            {
                                // If DefineConstants also contains DEBUG, the symbol is added
                                // twice; the list is not checked for duplicates.
                                defines.Add("DEBUG");
                            }
                        }
                        else if (prop.Name.Equals("DefineTrace"))
                        {
                            // Convert.ToBoolean throws on a value it cannot convert, and the
                            // per-property catch then skips only this property.
                            if (Convert.ToBoolean(prop.Value))
                            {
                                defines.Add("TRACE");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        return CSharpSyntaxTree.ParseText(
            text,
            new CSharpParseOptions(LanguageVersion.CSharp6, DocumentationMode.Parse, SourceCodeKind.Regular, defines)
        );
    }

    /// <summary>
    /// Initialize using block of source file: namespace list and usings for current file (not for all project) 
    /// </summary>
    protected override void ProcessTree(SyntaxTree tree)
    {
        // A root that is not a compilation unit leaves the using map untouched.
        CompilationUnitSyntax wholeFile = tree.GetRoot() as CompilationUnitSyntax;
        if (wholeFile != null)
        {
            // If the owner's root node does not implement IInheritedMembers, nothing is recorded
            // for this file.
            IInheritedMembers unitFile = GetOwner().GetRootNode() as IInheritedMembers;
            if (unitFile != null)
            {
                // The map is emptied first and refilled on every parse, so a using that was
                // removed from the text disappears from the map.
                unitFile.GetSettings().Clear();

                foreach (UsingDirectiveSyntax sUsing in wholeFile.Usings)
                {
                    string fullname = sUsing.Name.ToString();
                    // The key is the alias when there is one, otherwise the full name. "using IO =
                    // System.IO;" maps IO to System.IO, and "using System.Linq;" maps System.Linq
                    // to itself.
                    string shortname = sUsing.Alias == null ? fullname : ((SimpleNameSyntax)sUsing.Alias.Name).Identifier.Text;
                    unitFile.GetSettings().Add(shortname, fullname);
                }
            }
        }
    }

    protected override IEnumerable<SyntaxNode> GetSyntaxNodes(SyntaxTree tree)
    {
        CompilationUnitSyntax root = tree.GetRoot() as CompilationUnitSyntax;
        // Only the compilation unit's members are returned (namespaces, types and so on), so
        // top-level using directives never reach BuildItem by this route. A null is returned when
        // the root is not a compilation unit.
        return root != null ? (IEnumerable<SyntaxNode>)root.Members : null;
    }

    /// <summary>
    /// Builds the element for one node. The return value is non-null only for namespaces, classes,
    /// structs, interfaces, enums and properties; these are also the only kinds that may set
    /// childsTopLevel for the caller to descend into. Every other kind is still recorded in the
    /// lists but returns null.
    /// </summary>
    [System.CLSCompliant(true)]
    protected override CodeModelElement BuildItem(
        SyntaxNode node, 
        CodeModelContext parent, 
        List<CodeModelElement> elementsAll,
        List<CodeModelElement> elementsTypes,
        out IEnumerable<SyntaxNode> childsTopLevel,
        ITextSnapshot snapshot
    )
    {
        // The element goes into elementsAll before its blocks are mounted. The types list is
        // chosen by the element's own GetKind, not by the syntax kind, and it takes namespaces,
        // classes, interfaces, enums, structs and delegates.
        Action<CodeModelElement> appendElement = (CodeModelElement element) =>
        {
            // add to common list (any type of member element)
            elementsAll.Add(element);
            _MountCodeFlow(node, element, parent, snapshot);
            
            // add to global types list
            if (
                element.GetKind() == CodeElementKind.Namespace ||
                element.GetKind() == CodeElementKind.Class ||
                element.GetKind() == CodeElementKind.Interface ||
                element.GetKind() == CodeElementKind.Enum ||
                element.GetKind() == CodeElementKind.Struct ||
                element.GetKind() == CodeElementKind.Delegate
            )
            {
                elementsTypes.Add(element);
            }
        };

        // Leaf kinds keep this null, so the caller gets no children to visit for them.
        childsTopLevel = null;

        switch (node.Kind()) {
            case SyntaxKind.NamespaceDeclaration:
                NamespaceDeclarationSyntax ns = node as NamespaceDeclarationSyntax;
                if (ns != null)
                {
                    NamespaceNode erns = new NamespaceNode(ns, parent, GetOwner());
                    appendElement(erns);

                    // A namespace's members become the next nodes to build, nested under the
                    // namespace element.
                    childsTopLevel = (IEnumerable<SyntaxNode>)ns.Members;
                    return erns;
                }
                break;
            case SyntaxKind.ClassDeclaration:
                ClassDeclarationSyntax cls = node as ClassDeclarationSyntax;
                if (cls != null)
                {
                    TypeDeclarationElement ercs = new TypeDeclarationElement(cls, parent, GetOwner());
                    appendElement(ercs);

                    // Class, struct and interface declarations all hand on their member list, so
                    // members are built under their type element.
                    childsTopLevel = (IEnumerable<SyntaxNode>)((TypeDeclarationSyntax)cls).Members;
                    return ercs;
                }
                break;
            case SyntaxKind.StructDeclaration:
                StructDeclarationSyntax str = node as StructDeclarationSyntax;
                if (str != null) {
                    StructSymbolNode erstruct = new StructSymbolNode(str, parent, GetOwner());
                    appendElement(erstruct);
                    
                    childsTopLevel = (IEnumerable<SyntaxNode>)((TypeDeclarationSyntax)str).Members;
                    return erstruct;
                }
                break;
            case SyntaxKind.InterfaceDeclaration:
                InterfaceDeclarationSyntax intf = node as InterfaceDeclarationSyntax;
                if (intf != null) {
                    InterfaceDeclarationModel erinterface = new InterfaceDeclarationModel(intf, parent, GetOwner());
                    appendElement(erinterface);

                    childsTopLevel = (IEnumerable<SyntaxNode>)((TypeDeclarationSyntax)intf).Members;
                    return erinterface;
                }
                break;
            case SyntaxKind.EnumDeclaration:
                EnumDeclarationSyntax enu = node as EnumDeclarationSyntax;
                if (enu != null) {
                    EnumSymbolNode erenum = new EnumSymbolNode(enu, parent, GetOwner());
                    appendElement(erenum);

                    // Enum members come back here one by one and hit the EnumMemberDeclaration
                    // case.
                    childsTopLevel = (IEnumerable<SyntaxNode>)enu.Members;
                    return erenum;
                }
                break;
            case SyntaxKind.EnumMemberDeclaration:
                EnumMemberDeclarationSyntax emd = node as EnumMemberDeclarationSyntax;
                if (emd != null)
                {
                    EnumMemberModel ermember = new EnumMemberModel(emd, parent, GetOwner());
                    // Enum members have no modifiers in source, so access is set to public
                    // explicitly.
                    ermember.SetAccess(AccessModifier.Public);
                    appendElement(ermember);
                }
                break;
            case SyntaxKind.ConstructorDeclaration:
                ConstructorDeclarationSyntax ctor = node as ConstructorDeclarationSyntax;
                if (ctor != null) {
                    // Constructors, destructors and methods are leaves: their bodies are covered
                    // by code-flow blocks, not by child elements.
                    VbConstructorDeclaration erctor = new VbConstructorDeclaration(ctor, parent, GetOwner());
                    appendElement(erctor);
                }
                break;
           case SyntaxKind.DestructorDeclaration:
                DestructorDeclarationSyntax dtor = node as DestructorDeclarationSyntax;
                if (dtor != null) {
                    DestructorDeclarationItem erdtor = new DestructorDeclarationItem(dtor, parent, GetOwner());
                    appendElement(erdtor);
                }
                break;
            case SyntaxKind.MethodDeclaration:
                MethodDeclarationSyntax mth = node as MethodDeclarationSyntax;
                if (mth != null) {
                    FunctionNode ermeth = new FunctionNode(mth, parent, GetOwner());
                    appendElement(ermeth);
                }
                break;
            case SyntaxKind.PropertyDeclaration:
                PropertyDeclarationSyntax prop = node as PropertyDeclarationSyntax;
                if (prop != null) {
                    PropertyCodeItem erprop = null;
                    // True when the property's text, as parsed, has no line break.
                    bool oneLine = prop.ToString().IndexOf("\n") == -1;
                    if (prop.AccessorList != null) {
                        erprop = new PropertyCodeItem(prop, prop.AccessorList, parent, GetOwner());
                        // The flag passed to SetWritable is the one-line test, not whether a
                        // setter exists. "public int X { get; set; }" passes true; the same
                        // property spread over several lines passes false.
                        erprop.SetWritable(oneLine);
                        appendElement(erprop);
                        
                        // The get and set accessors come back through BuildItem and land in the
                        // accessor case below.
                        childsTopLevel = (IEnumerable<SyntaxNode>)prop.AccessorList.Accessors;
                    }
                    else if (prop.ExpressionBody != null) {
                        erprop = new PropertyCodeItem(prop, prop.ExpressionBody, parent, GetOwner());
                        erprop.SetWritable(oneLine);
                        appendElement(erprop);
                    }
                    // A property with neither an accessor list nor an expression body leaves
                    // erprop null, so nothing is appended and null is returned.
                    return erprop;
                }
                break;
           case SyntaxKind.GetAccessorDeclaration:
           case SyntaxKind.SetAccessorDeclaration:
                AccessorDeclarationSyntax prac = node as AccessorDeclarationSyntax;
                if (prac != null) {
                    // Accessors bypass appendElement, so no code-flow block is mounted for them
                    // here. Their blocks come from _MountInnerCodeFlowBlocks walking the property
                    // node. They also go into elementsTypes without the kind test the other
                    // elements pass through.
                    PropertyAccessorSyntax eritem = new PropertyAccessorSyntax(prac, parent, GetOwner());
                    if (eritem != null) {
                        elementsAll.Add(eritem);
                        elementsTypes.Add(eritem);
                    }
                }
                break;
           case SyntaxKind.EventFieldDeclaration:
                EventFieldDeclarationSyntax evntf = node as EventFieldDeclarationSyntax;
                if (evntf != null) {
                    // One element is built for each declarator. "event EventHandler A, B;" gives
                    // two elements that share one declaration node; that node's kind has no
                    // highlight block, so mounting adds nothing for either.
                    foreach (VariableDeclaratorSyntax vd in evntf.Declaration.Variables) {
                        appendElement(new EventDeclarationItem(evntf, vd, parent, GetOwner()));
                    }
                }
                break;
            case SyntaxKind.DelegateDeclaration:
                DelegateDeclarationSyntax dlg = node as DelegateDeclarationSyntax;
                if (dlg != null) {
                    DelegateSignature erdlg = new DelegateSignature(dlg, parent, GetOwner());
                    appendElement(erdlg);
                }
                break;
            case SyntaxKind.OperatorDeclaration:
                OperatorDeclarationSyntax opd = node as OperatorDeclarationSyntax;
                if (opd != null) {
                    // Operators and conversion operators are built as the same element type.
                    HighlighterFlagSettings erop = new HighlighterFlagSettings(opd, parent, GetOwner());
                    appendElement(erop);
                }
                break;
            case SyntaxKind.ConversionOperatorDeclaration:
                ConversionOperatorDeclarationSyntax cod = node as ConversionOperatorDeclarationSyntax;
                if (cod != null) {
                    HighlighterFlagSettings erconv = new HighlighterFlagSettings(cod, parent, GetOwner());
                    appendElement(erconv);
                }
                break;
            case SyntaxKind.IndexerDeclaration:
                IndexerDeclarationSyntax id = node as IndexerDeclarationSyntax;
                if (id != null) {
                    // No childsTopLevel is set, so an indexer's accessors do not become elements,
                    // although the inner walk still gives them code-flow blocks.
                    PropertyCodeItem erindex = new PropertyCodeItem(id, parent, GetOwner());
                    appendElement(erindex);
                }
                break;
            case SyntaxKind.FieldDeclaration:
                FieldDeclarationSyntax fldecl = node as FieldDeclarationSyntax;
                if (fldecl != null) {
                    foreach (VariableDeclaratorSyntax vd in fldecl.Declaration.Variables) {
                        // One element per declarator: "int a, b;" gives two elements, each built
                        // from the shared declaration and its own declarator.
                        appendElement(new EnumMemberModel(fldecl, vd, parent, GetOwner()));
                    }
                }
                break;
            case SyntaxKind.UsingDirective:
                if (parent is IInheritedMembers) {
                    IInheritedMembers erfs = parent as IInheritedMembers;
                    if (erfs != null) {
                        UsingDirectiveSyntax usngDect = node as UsingDirectiveSyntax;
                        if (usngDect != null) {
                            // The alias identifier is the key and the full name is the value,
                            // matching the map that ProcessTree builds.
                            erfs.GetSettings().Add(
                                ((SimpleNameSyntax)usngDect.Alias.Name).Identifier.Text,
                                usngDect.Name.ToString()
                            );
                        }
                    }
                }
                break;
        }

        // Leaf elements that were appended above also end here, so null does not mean the node was
        // ignored.
        return null;
    }
    #endregion Implement abstract methods from ancestor

    /// <summary>
    /// Gives an element that carries code-flow blocks its own block and, for members, the blocks of
    /// the statements inside. Types get their own block only, since their members are elements
    /// of their own. C# members are not top-level nodes, so a member's block also nests in the
    /// block of its type, which is what the code-flow lines walk. Nothing is mounted without a
    /// snapshot (a file parsed from disk).
    /// </summary>
    private void _MountCodeFlow(SyntaxNode node, CodeModelElement element, CodeModelContext parent, ITextSnapshot snapshot)
    {
        // Only elements that implement IEventDeclaration can hold blocks.
        IEventDeclaration flowOwner = element as IEventDeclaration;
        if (flowOwner == null || snapshot == null)
        {
            return;
        }
        try
        {
            // _MountOwnCodeFlowBlock adds at most one entry, and only for kinds in
            // _kHighlightBlocks. Comparing counts is how the code tells whether a block was added
            // and finds it at index count.
            int count = flowOwner.GetEntries().Count;
            _MountOwnCodeFlowBlock(node, element, flowOwner, snapshot);
            // Types stop after their own block, because their members are built and mounted
            // separately.
            if (flowOwner.GetEntries().Count == count || element is TypeDeclarationWrapper)
            {
                return;
            }
            HighlightNode block = flowOwner.GetEntries()[count];
            // The walk covers the whole member node, including its attributes and parameter list,
            // but only kinds in _kHighlightBlocks create blocks.
            _MountInnerCodeFlowBlocks(node, block, snapshot);

            TypeDeclarationWrapper type = parent as TypeDeclarationWrapper;
            if (type != null && type.GetEntries().Count > 0)
            {
                // The parent type's first entry is taken as the type's own block, the one mounted
                // when the type was built. The member block is then held both by the member and
                // inside that type block.
                type.GetEntries()[0].GetEntries().Add(block);
            }
        }
        catch (Exception ex)
        {
            // Blocks added before the exception stay in place; the failure is only logged.
            DebugLog.LogException(ex);
        }
    }

    /// <summary>
    /// Mount position of code flow block for roslyn node
    /// </summary>
    private void _MountOwnCodeFlowBlock(SyntaxNode node, CodeModelElement el, IEventDeclaration parentElement, ITextSnapshot snapshot)
    {
        CommentCategory cfEl;
        SyntaxKind kind = node.Kind();
        // Kinds missing from the table return without a block, and _MountCodeFlow then sees an
        // unchanged entry count.
        if (_kHighlightBlocks.TryGetValue(kind, out cfEl))
        {
            // Roslyn's Span leaves out leading and trailing trivia, so comments above the node are
            // not part of the block.
            Span SpanForOwners = SpanExtensions.ToSpan(node.Span);

            // with attribute Span start form attribute '[' <attribute name>]... 
            // need to cut this part skip the attributes
            ChildSyntaxList nodeList = node.ChildNodesAndTokens();
            if (nodeList.Count > 1)
            {
                SyntaxNode child0 = null;
                try
                {
                    // If the first child cannot be read as a node, the exception is swallowed and
                    // the attribute handling is skipped.
                    child0 = nodeList[0].AsNode();
                }
                catch { }
                if (child0 != null && child0 is AttributeListSyntax)
                {
                    // The first token child is the first modifier or keyword after the attribute
                    // lists. In "[Serializable] public class A { }" the block then starts at
                    // "public" rather than at "[".
                    SyntaxNodeOrToken ntAttribute = nodeList.FirstOrDefault(s => !s.IsNode);
                    Span attributePart = SpanExtensions.ToSpan(ntAttribute.Span);
                    SpanForOwners = new Span(attributePart.Start, SpanForOwners.End - attributePart.Start);
                    // The attribute lists become the element's children, as in Visual Basic.
                    if (!_outlineSupported.Contains(el.GetKind()))
                    {
                        foreach (SyntaxNodeOrToken attributeList in nodeList.Where(s => s.AsNode() is AttributeListSyntax))
                        {
                            // Each attribute list becomes a child of the element, wrapped with its
                            // node, the element and the owner.
                            el.GetChildren().Add(new SyntaxNodeSpan(attributeList.AsNode(), el, GetOwner()));
                        }
                    }
                }
            }

            // Positions come from the Roslyn tree, so the tree must have been parsed from this
            // snapshot's text or the spans will point at the wrong characters.
            SnapshotSpan nodeSpan = new SnapshotSpan(snapshot, SpanForOwners);
            // The block is labelled with the element's name, unlike inner blocks, which use the
            // short labels of _kOutlineStatements.
            HighlightNode blockOwner = new HighlightNode(nodeSpan, cfEl, el.GetName());
            parentElement.GetEntries().Add(blockOwner);

            SnapshotSpan nodeSpanReal;
            switch (kind)
            {
                case SyntaxKind.ClassDeclaration:
                case SyntaxKind.StructDeclaration:
                case SyntaxKind.InterfaceDeclaration:
                case SyntaxKind.EnumDeclaration:
                    // The span of the first '{' token is used; the preview starts just after it
                    // and runs to the end of the node.
                    Microsoft.CodeAnalysis.Text.TextSpan spanBrace = node.ChildTokens().FirstOrDefault(s => s.Kind() == SyntaxKind.OpenBraceToken).Span;
                    SnapshotSpan braceSpan = SpanExtensions.ToSnapshotSpan(spanBrace, snapshot);
                    SnapshotPoint braceLinePos = braceSpan.End;

                    // whole node span, preview starts after the opening brace
                    SnapshotSpan entireNodeSpan = SpanExtensions.ToSnapshotSpan(node.Span, snapshot);
                    blockOwner.GetMarkers().Add(new PreviewItem(
                        entireNodeSpan,
                        SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, entireNodeSpan.End))),
                        CommentCategory.Type
                    ));
                    // Type blocks get exactly one preview marker, and none of their members are
                    // walked here.
                    return;
                case SyntaxKind.MethodDeclaration:
                case SyntaxKind.DestructorDeclaration:
                case SyntaxKind.ConstructorDeclaration:
                case SyntaxKind.ConversionOperatorDeclaration:
                case SyntaxKind.OperatorDeclaration:
                    // The body is either a block or an arrow expression. Abstract or extern
                    // members have neither, so they keep their block with no preview marker.
                    SyntaxNode statementList = node.ChildNodes().FirstOrDefault(s => 
                        s.Kind() == SyntaxKind.Block || 
                        s.Kind() == SyntaxKind.ArrowExpressionClause
                    );
                    if (statementList != null)
                    {
                        // The preview starts at the line of the body's opening brace or arrow.
                        SnapshotPoint statementLinePos = SpanExtensions.ToSnapshotSpan(statementList.Span, snapshot).Start;
                        // block of entire member
                        nodeSpanReal = SpanExtensions.ToSnapshotSpan(node.Span, snapshot);
                        blockOwner.GetMarkers().Add(new PreviewItem(
                            nodeSpanReal,
                            SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(statementLinePos, nodeSpanReal.End))),
                            CommentCategory.Method
                        ));
                    }
                    return;
                case SyntaxKind.PropertyDeclaration:
                case SyntaxKind.IndexerDeclaration:
                    SyntaxNode accessorList = node.ChildNodes().FirstOrDefault(s => s.Kind() == SyntaxKind.AccessorList);
                    if (accessorList != null)
                    {
                        // FullSpan is used, so the start also takes in the accessor list's leading
                        // trivia. Expression-bodied properties have no accessor list and get no
                        // marker.
                        SnapshotPoint accessorsPos = SpanExtensions.ToSnapshotSpan(accessorList.FullSpan, snapshot).Start;
                        nodeSpanReal = SpanExtensions.ToSnapshotSpan(node.Span, snapshot);
                        blockOwner.GetMarkers().Add(new PreviewItem(
                            nodeSpanReal,
                            SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(accessorsPos, nodeSpanReal.End))),
                            CommentCategory.Property
                        ));
                    }
                    return;
                default:
                    // Table kinds that are not declarations (lambdas, accessors, statements) keep
                    // their block here but get no preview marker; the kind is logged.
                    DebugLog.LogMessage(string.Format("ParserCSharp._MountOwnCodeFlowBlock, unhandled SyntaxNode kind: {0}", kind.ToString()));
                    break;
            }
        }
    }

    /// <summary>
    /// Mount children blocks of code flow for roslyn node
    /// </summary>
    private void _MountInnerCodeFlowBlocks(SyntaxNode node, IEventDeclaration parentElement, ITextSnapshot snapshot)
    {
        // Walks every descendant in depth-first order. A node of a table kind gets a block under
        // the current parent, and its descendants nest under that block; any other node passes its
        // parent straight through to its children.
        IEventDeclaration currentCodeFlowParent;
        SyntaxKind kind;
        SnapshotSpan spanNode;
        SnapshotPoint braceLinePos;
        SnapshotSpan spanParent;
        SyntaxNode simpleChild, firstElement, lastElement;

        foreach (SyntaxNode childNode in node.ChildNodes())
        {
            currentCodeFlowParent = parentElement;
            kind = childNode.Kind();
            CommentCategory cfEl;
            // A node with any parse error below it gets no block, but the walk still descends with
            // the old parent. If an if statement lacks its ')', a foreach inside it attaches to
            // the enclosing block instead.
            if (!childNode.ContainsDiagnostics && _kHighlightBlocks.TryGetValue(kind, out cfEl))
            {
                string outline = string.Empty;
                _kOutlineStatements.TryGetValue(kind, out outline);
                HighlightNode blockOwner = new HighlightNode(new SnapshotSpan(snapshot, SpanExtensions.ToSpan(childNode.Span)), cfEl, outline);
                parentElement.GetEntries().Add(blockOwner);
                currentCodeFlowParent = blockOwner;

                switch (kind)
                {
                    case SyntaxKind.TryStatement:
                        spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);
                        // Catch and finally bodies sit inside clause nodes, so the only Block
                        // directly under a try statement is the try body. The marker covers the
                        // span from "try" to the end of that body.
                        firstElement = childNode.ChildNodes().LastOrDefault(s => s.Kind() == SyntaxKind.Block);
                        if (firstElement != null)
                        {
                            spanNode = SpanExtensions.ToSnapshotSpan(firstElement.FullSpan, snapshot);
                            blockOwner.GetMarkers().Add(new PreviewItem(
                                new SnapshotSpan(spanParent.Start, spanNode.End),
                                SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(spanNode)),
                                CommentCategory.Try
                            ));
                        }

                        // Each catch or finally gets its own marker, from the clause keyword to
                        // the end of its block. A catch's declaration and filter come before its
                        // block, which is why the last Block child is taken.
                        foreach (SyntaxNode clause in childNode.ChildNodes())
                        {
                            SyntaxKind clauseKind = clause.Kind();
                            if (clauseKind == SyntaxKind.CatchClause || clauseKind == SyntaxKind.FinallyClause)
                            {
                                SnapshotSpan spanClause = SpanExtensions.ToSnapshotSpan(clause.Span, snapshot);
                                lastElement = clause.ChildNodes().LastOrDefault(s => s.Kind() == SyntaxKind.Block);
                                if (lastElement != null)
                                {
                                    SnapshotSpan spanClauseBlock = SpanExtensions.ToSnapshotSpan(lastElement.FullSpan, snapshot);
                                    blockOwner.GetMarkers().Add(new PreviewItem(
                                        new SnapshotSpan(spanClause.Start, spanClauseBlock.End),
                                        SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(spanClauseBlock)),
                                        clauseKind == SyntaxKind.CatchClause ? CommentCategory.Catch : CommentCategory.Finally
                                    ));
                                }
                            }
                        }
                        break;
                    case SyntaxKind.GetAccessorDeclaration:
                    case SyntaxKind.SetAccessorDeclaration:
                        // prop accessor
                        SyntaxNode block = childNode.ChildNodes().FirstOrDefault(s => s.Kind() == SyntaxKind.Block);
                        if (block != null)
                        {
                            spanNode = SpanExtensions.ToSnapshotSpan(block.FullSpan, snapshot);
                            braceLinePos = spanNode.Start;
                            spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);
                            blockOwner.GetMarkers().Add(new PreviewItem(
                                spanParent,
                                SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, spanParent.End))),
                                CommentCategory.Accessor
                            ));
                        }
                        break;
                    case SyntaxKind.IfStatement:
                        // With an else clause, two markers are made: one for the if part and one
                        // for the else part.
                        firstElement = childNode.ChildNodes().FirstOrDefault(s => s.Kind() == SyntaxKind.ElseClause);
                        if (firstElement != null)
                        {
                            // "if" part up to the else clause
                            lastElement = childNode.ChildNodes().LastOrDefault(s => s is StatementSyntax);
                            if (lastElement != null)
                            {
                                SyntaxKind thenKind = lastElement.Kind();
                                if (thenKind == SyntaxKind.Block || thenKind == SyntaxKind.ExpressionStatement)
                                {
                                    blockOwner.GetMarkers().Add(new PreviewItem(
                                        new SnapshotSpan(snapshot, childNode.Span.Start, firstElement.Span.Start - childNode.Span.Start),
                                        SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(SpanExtensions.ToSnapshotSpan(lastElement.FullSpan, snapshot))),
                                        CommentCategory.If
                                    ));
                                }
                            }

                            // "else" part
                            simpleChild = firstElement.ChildNodes().LastOrDefault(s => s is StatementSyntax);
                            if (simpleChild != null)
                            {
                                SyntaxKind elseKind = simpleChild.Kind();
                                if (elseKind == SyntaxKind.Block || elseKind == SyntaxKind.ExpressionStatement || elseKind == SyntaxKind.IfStatement)
                                {
                                    blockOwner.GetMarkers().Add(new PreviewItem(
                                        SpanExtensions.ToSnapshotSpan(firstElement.Span, snapshot),
                                        SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(SpanExtensions.ToSnapshotSpan(simpleChild.FullSpan, snapshot))),
                                        CommentCategory.Else
                                    ));
                                }
                            }
                            // Leaves the switch so that the marker for the no-else case is not
                            // added as well.
                            break;
                        }

                        // Without an else, the last statement child is the body, and it is used
                        // whatever its kind.
                        simpleChild = childNode.ChildNodes().LastOrDefault(s => s is StatementSyntax);
                        if (simpleChild != null)
                        {
                            blockOwner.GetMarkers().Add(new PreviewItem(
                                SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot),
                                SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(SpanExtensions.ToSnapshotSpan(simpleChild.FullSpan, snapshot))),
                                CommentCategory.If
                            ));
                        }
                        break;
                    case SyntaxKind.SwitchStatement:
                        // switch expression block
                        SyntaxToken switchToken = childNode.ChildTokens().FirstOrDefault(s => s.Kind() == SyntaxKind.OpenBraceToken);
                        spanNode = SpanExtensions.ToSnapshotSpan(switchToken.FullSpan, snapshot);
                        braceLinePos = spanNode.Start;
                        spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);

                        blockOwner.GetMarkers().Add(new PreviewItem(
                            spanParent,
                            SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, spanParent.End))),
                            CommentCategory.Switch
                        ));

                        foreach (SyntaxNode listElement in childNode.ChildNodes())
                        {
                            if (listElement.Kind() == SyntaxKind.SwitchSection)
                            {
                                // A section gets a case marker only when a break is one of its
                                // direct statements. Sections that end in return or throw, or
                                // whose break sits inside a nested block, get none.
                                lastElement = listElement.ChildNodes().FirstOrDefault(s => s.Kind() == SyntaxKind.BreakStatement);
                                if (lastElement != null)
                                {
                                    SnapshotSpan spanSection = SpanExtensions.ToSnapshotSpan(listElement.Span, snapshot);
                                    SnapshotPoint breakEnd = SpanExtensions.ToSnapshotSpan(lastElement.Span, snapshot).End;

                                    // The preview runs from the end of the first break to the end
                                    // of the section, so it is empty when that break is the
                                    // section's last statement.
                                    blockOwner.GetMarkers().Add(new PreviewItem(
                                        spanSection,
                                        new SnapshotSpan(breakEnd, spanSection.End),
                                        CommentCategory.Case
                                    ));
                                }
                            }
                        }
                        break;
                    case SyntaxKind.ForStatement:
                    case SyntaxKind.ForEachStatement:
                    case SyntaxKind.WhileStatement:
                    case SyntaxKind.DoStatement:
                    case SyntaxKind.UsingStatement:
                        CommentCategory cType;
                        if (!_kHighlightBlocks.TryGetValue(kind, out cType))
                            break;
                        // For for, foreach, while and using statements, the last child node is the
                        // body statement, so the preview starts at the body's full span and runs
                        // to the end of the statement.
                        braceLinePos = SpanExtensions.ToSnapshotSpan(childNode.ChildNodes().Last().FullSpan, snapshot).Start;
                        spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);
                        blockOwner.GetMarkers().Add(new PreviewItem(
                            spanParent,
                            SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, spanParent.End))),
                            cType
                        ));
                        break;
                    case SyntaxKind.ParenthesizedLambdaExpression:
                        // The preview starts just after "=>". A lambda written without
                        // parentheses, "x => x", is a different syntax kind and gets no block.
                        braceLinePos = SpanExtensions.ToSnapshotSpan(childNode.ChildTokens().FirstOrDefault(s => s.Kind() == SyntaxKind.EqualsGreaterThanToken).Span, snapshot).End;
                        spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);
                        blockOwner.GetMarkers().Add(new PreviewItem(
                            spanParent,
                            SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, spanParent.End))),
                            CommentCategory.Method
                        ));
                        break;
                    case SyntaxKind.AnonymousMethodExpression:
                        // Only the body block of "delegate (...) { }" is used; with no block there
                        // is no marker.
                        simpleChild = childNode.ChildNodes().FirstOrDefault(s => s.Kind() == SyntaxKind.Block);
                        if (simpleChild != null)
                        {
                            braceLinePos = SpanExtensions.ToSnapshotSpan(simpleChild.FullSpan, snapshot).Start;
                            spanParent = SpanExtensions.ToSnapshotSpan(childNode.Span, snapshot);
                            blockOwner.GetMarkers().Add(new PreviewItem(
                                spanParent,
                                SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(braceLinePos, spanParent.End))),
                                CommentCategory.Method
                            ));
                        }
                        break;
                    default:
                        // Any other table kind reached inside a member keeps its block without a
                        // marker, and a warning is logged with the kind and the text of the node
                        // being walked.
                        DebugLog.LogMessageAt(
                            LogLevel.Warning, 
                            string.Format(
                                "ParserCSharp._MountInnerCodeFlowBlocks, unhandled SyntaxNode kind: {0}, node: {1}", 
                                kind.ToString(), 
                                node.GetText()
                            )
                        );
                        break;
                }
            }
    
            // The recursion runs for every child whether or not it got a block, so the nesting of
            // blocks follows the syntax tree and depth grows with the tree's depth.
            _MountInnerCodeFlowBlocks(childNode, currentCodeFlowParent, snapshot);
        }
    }
}
