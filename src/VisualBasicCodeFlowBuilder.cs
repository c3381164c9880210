/*
 * Parses Visual Basic source with Roslyn, using preprocessor constants read from the project's
 * active build configuration, and turns the tree into the editor's code model. ProcessTree copies
 * the Imports clauses into the root node's settings, GetSyntaxNodes yields the file's top-level
 * members, and BuildItem creates one model element per declaration, handing back the child nodes
 * of containers to visit next. Each new element is then given code-flow highlight blocks against
 * the current text snapshot: one for the declaration itself and, unless the element is a
 * TypeDeclarationWrapper, a nested tree of blocks for the If, Select, Try, loop, Using, With,
 * SyncLock, lambda and accessor blocks inside it, each carrying preview markers for its body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using EnvDTE;

/// <summary>
/// The class keeps no instance fields of its own; its lookup tables are static, and the shown code
/// only reads them.
/// </summary>
internal sealed class VisualBasicCodeFlowBuilder : BackgroundParser {
    /// <summary>
    /// Both constructors hand the source to the base, as a string here and as a live text buffer
    /// below, and install a VisualBasicBlockScanner built from the window's current and pending
    /// markers; they differ only in the source type.
    /// </summary>
    public VisualBasicCodeFlowBuilder(string codeText, EditorDocumentBase win) : base(codeText, win) {
        SetNodeTracker(new VisualBasicBlockScanner(win.GetMarkers(), win.GetPendingMarkers()));
    }
    public VisualBasicCodeFlowBuilder(ITextBuffer codeBuffer, EditorDocumentBase win) : base(codeBuffer, win) {
        SetNodeTracker(new VisualBasicBlockScanner(win.GetMarkers(), win.GetPendingMarkers()));
    }
    /// <summary>
    /// Builds the preprocessor symbol list from the owning project item's active configuration,
    /// then parses lexText. Every failure while reading project settings is swallowed, so a file
    /// outside a project or with unreadable settings still parses, only with fewer symbols defined.
    /// </summary>
    protected override SyntaxTree ParseText(string lexText) {
        // Stays null when there is no owner or project item, and Roslyn then parses with no
        // preprocessor symbols at all.
        List<KeyValuePair<string, object>> parseOptions = null;
        if (GetOwner() != null && GetOwner().GetProjectItem() != null) {
            parseOptions = new List<KeyValuePair<string, object>>();
            EnvDTE.Properties projectProperties = null;
            // If anything in this chain throws, the empty catch leaves projectProperties null, and
            // an empty but non-null symbol list is passed on.
            try {
                projectProperties = GetOwner().GetProjectItem().ContainingProject.ConfigurationManager.ActiveConfiguration.Properties;
            } catch {
            }
            if (projectProperties != null) {
                // Each property gets its own try block, so a property whose name or value cannot
                // be read, or whose value Convert.ToBoolean rejects, is skipped without losing the
                // symbols already collected or the properties after it.
                foreach (EnvDTE.Property prop in projectProperties) {
                    try {
                        if (prop.Name.Equals("DefineConstants")) {
                            string defineConstant = prop.Value as string;
                            if (defineConstant != null && defineConstant.Length > 0) {
                                // Semicolon, comma and colon all separate entries, and empty
                                // pieces are dropped: "A;B=1,,C" yields A, B=1 and C.
                                string[] constants = defineConstant.Split(new char[] { ';', ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string constant in constants) {
                                    string varName, varValue;
                                    // With an '=' both sides are trimmed, and one leading and one
                                    // trailing double quote are removed independently, so VER =
                                    // "2" gives VER with the value 2, and X=a" gives X with a.
                                    // Values always stay strings; nothing is converted to a
                                    // number.
                                    int separatorIn = constant.IndexOf('=');
                                    if (separatorIn >= 0) {
                                        varName = constant.Substring(0, separatorIn).Trim();
                                        varValue = constant.Substring(separatorIn + 1).Trim();
                                        if (varValue.StartsWith("\"")) {
                                            varValue = varValue.Substring(1);
                                        }
                                        if (varValue.EndsWith("\"")) {
                                            varValue = varValue.Substring(0, varValue.Length - 1);
                                        }
                                    } else {
                                        // A bare name is kept exactly as split, without trimming,
                                        // and gets an empty string as its value.
                                        varName = constant;
                                        varValue = string.Empty;
                                    }
                                    // Entries with nothing before the '=', such as "=5", are
                                    // dropped.
                                    if (varName.Length > 0) {
                                        parseOptions.Add(new KeyValuePair<string, object>(varName, varValue));
                                    }
                                }
                            }
                        } else if (prop.Name.Equals("DefineDebug")) {
                            // When enabled, the DEBUG and TRACE flags become constants with the value -1,
                            // independent of whatever DefineConstants holds; if both sources
                            // define the same name, both entries are added.
                            if (Convert.ToBoolean(prop.Value)) {
                                parseOptions.Add(new KeyValuePair<string, object>("DEBUG", -1));
                            }
                        } else if (prop.Name.Equals("DefineTrace")) {
                            if (Convert.ToBoolean(prop.Value)) {
                                parseOptions.Add(new KeyValuePair<string, object>("TRACE", -1));
                            }
                        }
                    } catch {
                    }
                }
            }
        }
        // The language version is fixed at Visual Basic 14 here rather than read from the project,
        // and DocumentationMode.Parse makes ''' comments structured trivia. A null symbol list
        // means no symbols are defined.
        VisualBasicParseOptions options = new VisualBasicParseOptions(LanguageVersion.VisualBasic14, DocumentationMode.Parse, SourceCodeKind.Regular, parseOptions);
        return VisualBasicSyntaxTree.ParseText(lexText, options);
    }

    /// <summary>
    /// Replaces the root node's settings with the file's Imports. Nothing happens when the root
    /// node is null.
    /// </summary>
    protected override void ProcessTree(SyntaxTree lexTree) {
        if (lexTree.GetRoot() is CompilationUnitSyntax cunit) {
            IInheritedMembers namespacesParent = GetOwner().GetRootNode();
            if (namespacesParent != null) {
                // Cleared first, so that clauses deleted since the previous parse disappear
                // instead of piling up.
                namespacesParent.GetSettings().Clear();
                foreach (ImportsStatementSyntax usingDir in cunit.Imports) {
                    foreach (ImportsClauseSyntax usingClause in usingDir.ImportsClauses) {
                        // Key and value are both the clause text without surrounding trivia, for
                        // example System.Text or an alias clause IO = System.IO; a statement with
                        // several clauses, as in Imports A, B, adds one entry for each.
                        namespacesParent.GetSettings().Add(usingClause.ToString(), usingClause.ToString());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Supplies the top-level members of the compilation unit, or null when the root is not a
    /// compilation unit.
    /// </summary>
    protected override IEnumerable<SyntaxNode> GetSyntaxNodes(SyntaxTree lexTree) {
        if (lexTree.GetRoot() is CompilationUnitSyntax cunit) {
            return cunit.Members;
        }
        return null;
    }

    /// <summary>
    /// Element kinds that keep their attributes out of their children: for every other kind,
    /// Parser_MountOwnCodeFlowBlock adds each attribute list in the header as a SyntaxNodeSpan
    /// child.
    /// </summary>
    private static HashSet<CodeElementKind> hasAttributes = new HashSet<CodeElementKind>() {
        CodeElementKind.Namespace,
        CodeElementKind.NotSet,
        CodeElementKind.PropertyAccessor };
    /// <summary>
    /// Syntax kinds that get a highlight block, with the category it is drawn as. A kind missing
    /// here gets no block of its own, and in the inner walk its descendants attach to the nearest
    /// enclosing block. With shares the Lock category with SyncLock, and events and their handler
    /// accessors count as methods.
    /// </summary>
    private static Dictionary<SyntaxKind, CommentCategory> itemTypesCode = new Dictionary<SyntaxKind, CommentCategory>() {
        { SyntaxKind.ModuleBlock, CommentCategory.Type },
        { SyntaxKind.ClassBlock, CommentCategory.Type },
        { SyntaxKind.InterfaceBlock, CommentCategory.Type },
        { SyntaxKind.StructureBlock, CommentCategory.Type },
        { SyntaxKind.EnumBlock, CommentCategory.Type },
        { SyntaxKind.ConstructorBlock, CommentCategory.Method },
        { SyntaxKind.PropertyBlock, CommentCategory.Method },
        { SyntaxKind.OperatorBlock, CommentCategory.Method },
        { SyntaxKind.SubBlock, CommentCategory.Method },
        { SyntaxKind.FunctionBlock, CommentCategory.Method },
        { SyntaxKind.MultiLineSubLambdaExpression, CommentCategory.Method },
        { SyntaxKind.MultiLineFunctionLambdaExpression, CommentCategory.Method },
        { SyntaxKind.GetAccessorBlock, CommentCategory.Accessor },
        { SyntaxKind.SetAccessorBlock, CommentCategory.Accessor },
        { SyntaxKind.MultiLineIfBlock, CommentCategory.If },
        { SyntaxKind.SelectBlock, CommentCategory.Switch },
        { SyntaxKind.ForEachBlock, CommentCategory.ForEach },
        { SyntaxKind.ForBlock, CommentCategory.For },
        { SyntaxKind.WhileBlock, CommentCategory.While },
        { SyntaxKind.DoLoopUntilBlock, CommentCategory.Do },
        { SyntaxKind.DoUntilLoopBlock, CommentCategory.Do },
        { SyntaxKind.DoLoopWhileBlock, CommentCategory.Do },
        { SyntaxKind.DoWhileLoopBlock, CommentCategory.Do },
        { SyntaxKind.SimpleDoLoopBlock, CommentCategory.Do },
        { SyntaxKind.UsingBlock, CommentCategory.Using },
        { SyntaxKind.WithBlock, CommentCategory.Lock },
        { SyntaxKind.SyncLockBlock, CommentCategory.Lock },
        { SyntaxKind.EventBlock, CommentCategory.Method },
        { SyntaxKind.AddHandlerAccessorBlock, CommentCategory.Method },
        { SyntaxKind.RemoveHandlerAccessorBlock, CommentCategory.Method },
        { SyntaxKind.RaiseEventAccessorBlock, CommentCategory.Method },
        { SyntaxKind.TryBlock, CommentCategory.Try }
    };
    /// <summary>
    /// Display labels for blocks created by the inner walk: Select is shown as Switch, both
    /// multi-line lambda forms as λ, and every Do variant as Do.
    /// </summary>
    private static Dictionary<SyntaxKind, string> nameReplacementsCode = new Dictionary<SyntaxKind, string>() {
        { SyntaxKind.MultiLineSubLambdaExpression, "λ" },
        { SyntaxKind.MultiLineFunctionLambdaExpression, "λ" },
        { SyntaxKind.GetAccessorBlock, "Get" },
        { SyntaxKind.SetAccessorBlock, "Set" },
        { SyntaxKind.MultiLineIfBlock, "If" },
        { SyntaxKind.SelectBlock, "Switch" },
        { SyntaxKind.ForEachBlock, "ForEach" },
        { SyntaxKind.ForBlock, "For" },
        { SyntaxKind.WhileBlock, "While" },
        { SyntaxKind.DoLoopUntilBlock, "Do" },
        { SyntaxKind.DoUntilLoopBlock, "Do" },
        { SyntaxKind.DoLoopWhileBlock, "Do" },
        { SyntaxKind.DoWhileLoopBlock, "Do" },
        { SyntaxKind.SimpleDoLoopBlock, "Do" },
        { SyntaxKind.UsingBlock, "Using" },
        { SyntaxKind.WithBlock, "With" },
        { SyntaxKind.SyncLockBlock, "SyncLock" },
        { SyntaxKind.EventBlock, "Event" },
        { SyntaxKind.AddHandlerAccessorBlock, "AddHandler" },
        { SyntaxKind.RemoveHandlerAccessorBlock, "RemoveHandler" },
        { SyntaxKind.RaiseEventAccessorBlock, "RaiseEvent" },
        { SyntaxKind.TryBlock, "Try" }
    };
    /// <summary>
    /// Maps each type or event block to the kind of its header statement; the declaration's preview
    /// body starts where that header ends.
    /// </summary>
    private static Dictionary<SyntaxKind, SyntaxKind> callingExpressions = new Dictionary<SyntaxKind, SyntaxKind>() {
        { SyntaxKind.ModuleBlock, SyntaxKind.ModuleStatement },
        { SyntaxKind.ClassBlock, SyntaxKind.ClassStatement },
        { SyntaxKind.InterfaceBlock, SyntaxKind.InterfaceStatement },
        { SyntaxKind.StructureBlock, SyntaxKind.StructureStatement },
        { SyntaxKind.EnumBlock, SyntaxKind.EnumStatement },
        { SyntaxKind.EventBlock, SyntaxKind.EventStatement }
    };

    //Some of the mount methods are really big and complex. Sorry about that.
    //This method mounts the given node with the model object and its children nodes.
    //returns the next children set to loop through, or an "out-of-model children set".
    protected override CodeModelElement BuildItem(SyntaxNode csNode, CodeModelContext patternElementParent, List<CodeModelElement> elements, List<CodeModelElement> members, out IEnumerable<SyntaxNode> outChildren, ITextSnapshot snapNow) {
        // Only the namespace case uses this variable; the other container cases return their own
        // locals, and leaf declarations are added through pAdding while the method returns null.
        CodeModelElement jListItem = null;
        // Every element created goes into both lists and immediately gets its code-flow blocks;
        // each case calls this once per element it creates.
        Action<CodeModelElement> pAdding = delegate(CodeModelElement eAdd) {
            elements.Add(eAdd);
            members.Add(eAdd);
            Parser_MountCodeFlow(csNode, eAdd, snapNow);
        };
        // Leaf cases and unrecognized kinds leave this null, so they offer no children to descend
        // into; unrecognized kinds also add nothing.
        outChildren = null;
        switch (csNode.Kind()) {
            // Container cases set outChildren to their member list and return the element, so
            // their members can be visited next.
            case SyntaxKind.NamespaceBlock: {
                    NamespaceBlockSyntax nameSpaceBlock = csNode as NamespaceBlockSyntax;
                    if (nameSpaceBlock != null) {
                        jListItem = new NamespaceNode(nameSpaceBlock, patternElementParent, GetOwner());
                        pAdding(jListItem);
                        outChildren = nameSpaceBlock.Members;
                        return jListItem;
                    }
                    break;
                }
            case SyntaxKind.ClassBlock: {
                    ClassBlockSyntax classBlock = csNode as ClassBlockSyntax;
                    if (classBlock != null) {
                        TypeDeclarationElement elementClass = new TypeDeclarationElement(classBlock, patternElementParent, GetOwner());
                        pAdding(elementClass);
                        outChildren = classBlock.Members;
                        return elementClass;
                    }
                    break;
                }
            // A Module uses the same element type as a Class; only the syntax node passed in
            // differs.
            case SyntaxKind.ModuleBlock: {
                    ModuleBlockSyntax moduleBlock = csNode as ModuleBlockSyntax;
                    if (moduleBlock != null) {
                        TypeDeclarationElement elementClass = new TypeDeclarationElement(moduleBlock, patternElementParent, GetOwner());
                        pAdding(elementClass);
                        outChildren = moduleBlock.Members;
                        return elementClass;
                    }
                    break;
                }
            case SyntaxKind.StructureBlock: {
                    StructureBlockSyntax structureBlock = csNode as StructureBlockSyntax;
                    if (structureBlock != null) {
                        StructSymbolNode structureElement = new StructSymbolNode(structureBlock, patternElementParent, GetOwner());
                        pAdding(structureElement);
                        outChildren = structureBlock.Members;
                        return structureElement;
                    }
                    break;
                }
            case SyntaxKind.InterfaceBlock: {
                    InterfaceBlockSyntax interfaceBlock = csNode as InterfaceBlockSyntax;
                    if (interfaceBlock != null) {
                        InterfaceDeclarationModel interfaceElement = new InterfaceDeclarationModel(interfaceBlock, patternElementParent, GetOwner());
                        pAdding(interfaceElement);
                        outChildren = interfaceBlock.Members;
                        return interfaceElement;
                    }
                    break;
                }
            case SyntaxKind.EnumBlock: {
                    EnumBlockSyntax enumBlock = csNode as EnumBlockSyntax;
                    if (enumBlock != null) {
                        EnumSymbolNode enumItem = new EnumSymbolNode(enumBlock, patternElementParent, GetOwner());
                        pAdding(enumItem);
                        outChildren = enumBlock.Members;
                        return enumItem;
                    }
                    break;
                }
            // Enum members have no access modifier of their own, so they are set to Public
            // explicitly.
            case SyntaxKind.EnumMemberDeclaration: {
                    EnumMemberDeclarationSyntax memberDeclarationList = csNode as EnumMemberDeclarationSyntax;
                    if (memberDeclarationList != null) {
                        EnumMemberModel enumItemMemberDefault = new EnumMemberModel(memberDeclarationList, patternElementParent, GetOwner());
                        enumItemMemberDefault.SetAccess(AccessModifier.Public);
                        pAdding(enumItemMemberDefault);
                    }
                    break;
                }
            case SyntaxKind.ConstructorBlock: {
                    ConstructorBlockSyntax constructorBlock = csNode as ConstructorBlockSyntax;
                    if (constructorBlock != null) {
                        pAdding(new VbConstructorDeclaration(constructorBlock, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // Sub and Function blocks with bodies both become FunctionNode.
            case SyntaxKind.SubBlock:
            case SyntaxKind.FunctionBlock: {
                    MethodBlockSyntax methodBlock = csNode as MethodBlockSyntax;
                    if (methodBlock != null) {
                        pAdding(new FunctionNode(methodBlock, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // Bare Sub and Function statements, without a body, as in interface members, also
            // become FunctionNode, built from the statement syntax instead of a block.
            case SyntaxKind.SubStatement:
            case SyntaxKind.FunctionStatement: {
                    MethodStatementSyntax methodDeclaration = csNode as MethodStatementSyntax;
                    if (methodDeclaration != null) {
                        pAdding(new FunctionNode(methodDeclaration, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // The property's accessor blocks are handed back as the children to visit; the Get and
            // Set case below builds their elements.
            case SyntaxKind.PropertyBlock: {
                    PropertyBlockSyntax propertyBlock = csNode as PropertyBlockSyntax;
                    if (propertyBlock != null) {
                        PropertyCodeItem itemProp = new PropertyCodeItem(propertyBlock, patternElementParent, GetOwner());
                        pAdding(itemProp);
                        outChildren = ((PropertyBlockSyntax)csNode).Accessors;
                        return itemProp;
                    }
                    break;
                }
            case SyntaxKind.GetAccessorBlock:
            case SyntaxKind.SetAccessorBlock: {
                    AccessorBlockSyntax accessorBlock = csNode as AccessorBlockSyntax;
                    if (accessorBlock != null) {
                        // Accessor elements set no outChildren, so the walk through declarations
                        // stops at them.
                        pAdding(new PropertyAccessorSyntax(accessorBlock, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // A property statement with no accessor blocks, as in an auto-implemented or interface
            // property, is marked writable.
            case SyntaxKind.PropertyStatement: {
                    PropertyStatementSyntax propertyGetStatement = csNode as PropertyStatementSyntax;
                    if (propertyGetStatement != null) {
                        PropertyCodeItem itemProp = new PropertyCodeItem(propertyGetStatement, patternElementParent, GetOwner());
                        itemProp.SetWritable(true);
                        pAdding(itemProp);
                    }
                    break;
                }
            case SyntaxKind.EventBlock: {
                    EventBlockSyntax eventBlock = csNode as EventBlockSyntax;
                    if (eventBlock != null) {
                        pAdding(new EventDeclarationItem(eventBlock, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // An event declared by a bare statement, without custom AddHandler, RemoveHandler or
            // RaiseEvent blocks.
            case SyntaxKind.EventStatement: {
                    EventStatementSyntax eventStatement = csNode as EventStatementSyntax;
                    if (eventStatement != null) {
                        pAdding(new EventDeclarationItem(eventStatement, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // Sub and Function delegates share one element type.
            case SyntaxKind.DelegateSubStatement:
            case SyntaxKind.DelegateFunctionStatement: {
                    DelegateStatementSyntax delegateStatement = csNode as DelegateStatementSyntax;
                    if (delegateStatement != null) {
                        pAdding(new DelegateSignature(delegateStatement, patternElementParent, GetOwner()));
                    }
                    break;
                }
            case SyntaxKind.OperatorBlock: {
                    OperatorBlockSyntax operatorStatement = csNode as OperatorBlockSyntax;
                    if (operatorStatement != null) {
                        pAdding(new HighlighterFlagSettings(operatorStatement, patternElementParent, GetOwner()));
                    }
                    break;
                }
            // One element per declared name across all declarators: Dim a, b As Integer, c As
            // String has two declarators and yields three elements, all sharing the same
            // FieldDeclarationSyntax.
            case SyntaxKind.FieldDeclaration: {
                    FieldDeclarationSyntax fieldElement = csNode as FieldDeclarationSyntax;
                    foreach (VariableDeclaratorSyntax variableStatement in fieldElement.Declarators) {
                        foreach (ModifiedIdentifierSyntax variableName in variableStatement.Names) {
                            pAdding(new EnumMemberModel(fieldElement, variableStatement, variableName, patternElementParent, GetOwner()));
                        }
                    }
                    break;
                }
        }
        // Reached by leaf declarations and by every kind not listed above.
        return null;
    }
    /// <summary>
    /// Gives an element that carries code-flow blocks its own block and, for members, the blocks of
    /// the statements inside; types get their own block only, their members being elements of
    /// their own. Every element is a top-level node here, so each one's blocks stay with it.
    /// Nothing is mounted without a snapshot (a file parsed from disk).
    /// </summary>
    private void Parser_MountCodeFlow(SyntaxNode csNode, CodeModelElement jListItem, ITextSnapshot snapNow) {
        // Only elements implementing IEventDeclaration hold block entries; any other element gets
        // none.
        IEventDeclaration flowOwner = jListItem as IEventDeclaration;
        if (flowOwner == null || snapNow == null) {
            return;
        }
        try {
            // The entry count taken before mounting locates the block about to be added: with two
            // existing entries, the declaration's block lands at index 2 and becomes the parent of
            // the inner blocks. If the kind is not in itemTypesCode no entry is added, and the
            // inner walk is skipped.
            int count = flowOwner.GetEntries().Count;
            bool attributesAttached = false;
            Parser_MountOwnCodeFlowBlock(csNode, jListItem, flowOwner, snapNow, ref attributesAttached);
            if (flowOwner.GetEntries().Count > count && !(jListItem is TypeDeclarationWrapper)) {
                Parser_MountInnerCodeFlowBlocks(csNode, flowOwner.GetEntries()[count], snapNow);
            }
        } catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
    /// <summary>
    /// Adds the declaration's own block to itemParentFlow when its kind is in itemTypesCode. The
    /// block start is moved past any leading attribute lists, which become children when the
    /// element kind allows it, and doesTheWork is then set to true. A preview marker is added whose
    /// body runs from the end of the header to the end of the declaration.
    /// </summary>
    private void Parser_MountOwnCodeFlowBlock(SyntaxNode csNode, CodeModelElement jListItem, IEventDeclaration itemParentFlow, ITextSnapshot snapNow, ref bool doesTheWork) {
        CommentCategory currentType;
        if (itemTypesCode.TryGetValue(csNode.Kind(), out currentType)) {
            // The span excludes leading trivia but, for an attributed declaration, starts at the
            // first attribute list.
            Microsoft.VisualStudio.Text.Span cspan = SpanExtensions.ToSpan(csNode.Span);
            List<SyntaxNode> cHeader = new List<SyntaxNode>(csNode.ChildNodes());
            // The first child node is the header statement, such as the Class, Sub or Property
            // statement, and its attribute lists come first among its children.
            if (cHeader.Count > 0) {
                var headerRow = cHeader[0].ChildNodesAndTokens();
                // At least one attribute list plus one more child are needed; a failure reading
                // the first child is swallowed and treated as no attributes.
                if (headerRow.Count > 1) {
                    SyntaxNode attrList = null;
                    try {
                        SyntaxNodeOrToken attrExpr = headerRow[0];
                        attrList = attrExpr.AsNode();
                    } catch {
                    }
                    if (attrList != null && attrList as AttributeListSyntax != null) {
                        // The first token child is the first modifier or keyword after the
                        // attribute lists. For <Obsolete> Public Sub F() spanning 10 to 40, with
                        // Public at 22, the block becomes 22 to 40, length 18.
                        SyntaxNodeOrToken attrStart = headerRow.FirstOrDefault(p => p.IsToken);
                        Microsoft.VisualStudio.Text.Span attrSpan = SpanExtensions.ToSpan(attrStart.Span);
                        cspan = new Microsoft.VisualStudio.Text.Span(attrSpan.Start, cspan.End - attrSpan.Start);
                        // Elements whose kind is in hasAttributes keep the shortened span but get
                        // no attribute children.
                        if (!hasAttributes.Contains(jListItem.GetKind()))
                        {
                            // Iterating converts each child to SyntaxNode; tokens become null and
                            // fail the AttributeListSyntax test, so only attribute lists are
                            // attached.
                            foreach (SyntaxNode attrExpr in headerRow)
                            {
                                if (attrExpr as AttributeListSyntax != null)
                                {
                                    jListItem.GetChildren().Add(new SyntaxNodeSpan(attrExpr, jListItem, GetOwner()));
                                }
                            }
                            doesTheWork = true;
                        }
                    }
                }
            }
            // The declaration's block is labeled with the element's own name, unlike inner blocks,
            // which get labels from nameReplacementsCode.
            HighlightNode item = new HighlightNode(new Microsoft.VisualStudio.Text.SnapshotSpan(snapNow, cspan), currentType, jListItem.GetName());
            itemParentFlow.GetEntries().Add(item);
            switch (csNode.Kind()) {
                case SyntaxKind.ModuleBlock:
                case SyntaxKind.StructureBlock:
                case SyntaxKind.InterfaceBlock:
                case SyntaxKind.ClassBlock:
                case SyntaxKind.EnumBlock:
                case SyntaxKind.EventBlock: {
                        SyntaxKind keywordKind;
                        if (callingExpressions.TryGetValue(csNode.Kind(), out keywordKind)) {
                            // Finds the header statement for this block kind through
                            // callingExpressions, for example the ClassStatement of a ClassBlock.
                            var exprName = csNode.ChildNodes().FirstOrDefault(p => p.RawKind == (int)keywordKind);
                            if (exprName != null) {
                                SnapshotSpan targetSpan = SpanExtensions.ToSnapshotSpan(exprName.Span, snapNow);
                                SnapshotPoint txp = targetSpan.End;
                                SnapshotSpan relSpan = SpanExtensions.ToSnapshotSpan(csNode.Span, snapNow);
                                // The preview starts at the header's end, and its length makes it
                                // stop exactly at the block's end: for a block from 100 to 200
                                // whose header ends at 130, the length is 100 - (130 - 100) = 70,
                                // covering 130 to 200, before it is widened to its line start and
                                // a trailing line break is trimmed.
                                item.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), CommentCategory.Type));
                            }
                        }
                    }
                    break;
                case SyntaxKind.ConstructorBlock:
                case SyntaxKind.SubBlock:
                case SyntaxKind.FunctionBlock:
                case SyntaxKind.OperatorBlock: {
                        // Looks for a Sub, Function or Operator header statement among the block's
                        // children; when none is found, no preview is added.
                        var exprName = csNode.ChildNodes().FirstOrDefault(p => p.RawKind == (int)SyntaxKind.SubStatement || p.RawKind == (int)SyntaxKind.FunctionStatement || p.RawKind == (int)SyntaxKind.OperatorStatement);
                        if (exprName != null) {
                            // The header's tokens are searched for these token kinds; when none
                            // matches, the preview is skipped.
                            var exprIdentifier = exprName.ChildTokens().FirstOrDefault(p => p.RawKind == (int)SyntaxKind.IdentifierToken || p.RawKind == (int)SyntaxKind.SubKeyword || p.RawKind == (int)SyntaxKind.FunctionKeyword || p.RawKind == (int)SyntaxKind.NewKeyword || p.RawKind == (int)SyntaxKind.OperatorKeyword);
                            if (exprIdentifier.RawKind != (int)SyntaxKind.None) {
                                // FirstOrDefault takes whichever listed token comes first in
                                // source order, so for Public Function F() the body starts after
                                // the Function keyword, not after the name.
                                SnapshotSpan targetSpan = SpanExtensions.ToSnapshotSpan(exprIdentifier.Span, snapNow);
                                SnapshotPoint txp = targetSpan.End;
                                SnapshotSpan relSpan = SpanExtensions.ToSnapshotSpan(csNode.Span, snapNow);
                                item.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), CommentCategory.Method));
                            }
                        }
                    }
                    break;
                // A property block's preview starts after its PropertyStatement, so the accessor
                // blocks form the body.
                case SyntaxKind.PropertyBlock: {
                        var exprName = csNode.ChildNodes().FirstOrDefault(p => p.RawKind == (int)SyntaxKind.PropertyStatement);
                        if (exprName != null) {
                            SnapshotSpan targetSpan = SpanExtensions.ToSnapshotSpan(exprName.Span, snapNow);
                            SnapshotPoint txp = targetSpan.End;
                            SnapshotSpan relSpan = SpanExtensions.ToSnapshotSpan(csNode.Span, snapNow);
                            item.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), CommentCategory.Method));
                        }
                    }
                    break;
                // Kinds in itemTypesCode with no preview case here, such as Get and Set accessor
                // blocks built as elements, keep the block added above and are only logged.
                default: {
                        DebugLog.LogMessage(String.Format("ParserVBasic._MountOwnCodeFlowBlock, unhandled SyntaxNode kind: {0}", csNode.Kind().ToString()));
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Walks every descendant of csNode depth-first in source order. A child whose kind is in
    /// itemTypesCode and which has no diagnostics becomes a block under the current parent and the
    /// parent for its own descendants. Any other child is passed over, and its descendants attach
    /// to the same parent.
    /// </summary>
    private void Parser_MountInnerCodeFlowBlocks(SyntaxNode csNode, IEventDeclaration jListItem, ITextSnapshot snapNow) {
        foreach (SyntaxNode st in csNode.ChildNodes()) {
            IEventDeclaration jItemParent = jListItem;
            CommentCategory currentType;
            // ContainsDiagnostics covers the whole subtree, so an error anywhere inside, such as
            // an If still missing its End If while typing, drops this block and every enclosing
            // one that contains the error; the walk still descends into the node.
            if (!st.ContainsDiagnostics && itemTypesCode.TryGetValue(st.Kind(), out currentType)) {
                string tmpString = string.Empty;
                nameReplacementsCode.TryGetValue(st.Kind(), out tmpString);
                // Inner blocks are labeled with a generic word such as If or Do, never with an
                // identifier from the code.
                HighlightNode newItem = new HighlightNode(new Microsoft.VisualStudio.Text.SnapshotSpan(snapNow, SpanExtensions.ToSpan(st.Span)), currentType, tmpString);
                jListItem.GetEntries().Add(newItem);
                jItemParent = newItem;
                switch (st.Kind()) {
                    case SyntaxKind.GetAccessorBlock:
                    case SyntaxKind.SetAccessorBlock:
                    case SyntaxKind.AddHandlerAccessorBlock:
                    case SyntaxKind.RemoveHandlerAccessorBlock:
                    case SyntaxKind.RaiseEventAccessorBlock: {
                            // Property and event accessors start their preview after the
                            // accessor's header statement.
                            var exprName = st.ChildNodes().FirstOrDefault(p => p is AccessorStatementSyntax);
                            if (exprName != null) {
                                SnapshotSpan targetSpan = SpanExtensions.ToSnapshotSpan(exprName.Span, snapNow);
                                var txp = targetSpan.End;
                                var relSpan = SpanExtensions.ToSnapshotSpan(st.Span, snapNow);
                                newItem.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), CommentCategory.Accessor));
                            }
                            break;
                        }
                    case SyntaxKind.WhileBlock:
                    case SyntaxKind.UsingBlock:
                    case SyntaxKind.SyncLockBlock:
                    case SyntaxKind.WithBlock:
                    case SyntaxKind.ForBlock:
                    case SyntaxKind.ForEachBlock:
                    case SyntaxKind.SimpleDoLoopBlock:
                    case SyntaxKind.DoWhileLoopBlock:
                    case SyntaxKind.DoUntilLoopBlock:
                    case SyntaxKind.DoLoopWhileBlock:
                    case SyntaxKind.DoLoopUntilBlock: {
                            // Loops and the Using, SyncLock and With blocks use the end of their
                            // first child's FullSpan, which is the header statement plus its
                            // trailing line break, so the preview starts on the line after the
                            // header.
                            var txp = SpanExtensions.ToSnapshotSpan(st.ChildNodes().First().FullSpan, snapNow).End;
                            var relSpan = SpanExtensions.ToSnapshotSpan(st.Span, snapNow);
                            newItem.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), currentType));
                            break;
                        }
                    // Only the Sub form gets a preview here; a multi-line Function lambda gets its
                    // block from itemTypesCode but falls to the default case below.
                    case SyntaxKind.MultiLineSubLambdaExpression: {
                            var exprName = st.ChildNodes().FirstOrDefault(p => p is LambdaHeaderSyntax);
                            if (exprName != null) {
                                SnapshotSpan targetSpan = SpanExtensions.ToSnapshotSpan(exprName.Span, snapNow);
                                var txp = targetSpan.End;
                                var relSpan = SpanExtensions.ToSnapshotSpan(csNode.Span, snapNow);
                                newItem.GetMarkers().Add(new PreviewItem(relSpan, SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new Microsoft.VisualStudio.Text.SnapshotSpan(txp, relSpan.Length - (txp.Position - relSpan.Start.Position)))), CommentCategory.Method));
                            }
                            break;
                        }
                    case SyntaxKind.MultiLineIfBlock: {
                            // This is the last child before End If: the Else block when there is
                            // one, otherwise the last ElseIf block, the last statement of the If
                            // body, or the If header itself when the body is empty.
                            var lastClause = st.ChildNodes().LastOrDefault(p => p.Kind() != SyntaxKind.EndIfStatement);
                            var firstElseIf = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.ElseIfBlock);
                            SyntaxNode elseClause = null;
                            if (firstElseIf == null) {
                                elseClause = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.ElseBlock);
                            }
                            // With at least one ElseIf or Else, the If gets a preview for the part
                            // before the first such clause, and each clause gets a preview of its
                            // own; otherwise one preview spans the whole body.
                            if (firstElseIf != null || elseClause != null) {
                                if (newItem.GetMarkers().Count == 0) {
                                    var ifHeader = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.IfStatement);
                                    if (ifHeader != null) {
                                        SnapshotSpan blockSpan = SpanExtensions.ToSnapshotSpan(st.Span, snapNow);
                                        SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(ifHeader.Span, snapNow);
                                        SnapshotSpan clauseSpan = SpanExtensions.ToSnapshotSpan((firstElseIf ?? elseClause).Span, snapNow);
                                        // The marker range runs from the block start to the first
                                        // ElseIf or Else, and its body from the If header's end to
                                        // that same point. With the header at 50 to 62 and ElseIf
                                        // at 120, the range is 50 to 120 and the body 62 to 120
                                        // before widening and trimming.
                                        newItem.GetMarkers().Add(new PreviewItem(new SnapshotSpan(blockSpan.Start, clauseSpan.Start.Position - blockSpan.Start.Position), SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(headerSpan.End, clauseSpan.Start.Position - headerSpan.End.Position))), CommentCategory.If));
                                    }
                                }
                                foreach (SyntaxNode clause in st.ChildNodes()) {
                                    switch (clause.Kind()) {
                                        case SyntaxKind.ElseIfBlock: {
                                                var clauseHeader = clause.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.ElseIfStatement);
                                                if (clauseHeader != null) {
                                                    SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(clauseHeader.Span, snapNow);
                                                    // The body runs from the ElseIf header's end to the
                                                    // clause's FullSpan end, which takes in its trailing
                                                    // trivia.
                                                    SnapshotSpan bodySpan = new SnapshotSpan(headerSpan.End, SpanExtensions.ToSnapshotSpan(clause.FullSpan, snapNow).End.Position - headerSpan.End.Position);
                                                    SnapshotSpan trimmedSpan = SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(bodySpan));
                                                    // The widened and trimmed span is used only when it
                                                    // is not empty; otherwise the raw body span stays.
                                                    if (!trimmedSpan.IsEmpty) {
                                                        bodySpan = trimmedSpan;
                                                    }
                                                    newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(clause.Span, snapNow), bodySpan, CommentCategory.ElseIf));
                                                }
                                                break;
                                            }
                                        case SyntaxKind.ElseBlock: {
                                                var clauseHeader = clause.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.ElseStatement);
                                                if (clauseHeader != null) {
                                                    SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(clauseHeader.Span, snapNow);
                                                    // An Else block is always the last child before End
                                                    // If, so lastClause is this clause, and the body
                                                    // ends at the Else block's FullSpan end.
                                                    SnapshotSpan bodySpan = new SnapshotSpan(headerSpan.End, SpanExtensions.ToSnapshotSpan(lastClause.FullSpan, snapNow).End.Position - headerSpan.End.Position);
                                                    SnapshotSpan trimmedSpan = SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(bodySpan));
                                                    if (!trimmedSpan.IsEmpty) {
                                                        bodySpan = trimmedSpan;
                                                    }
                                                    newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(clause.Span, snapNow), bodySpan, CommentCategory.Else));
                                                }
                                                break;
                                            }
                                    }
                                }
                            } else {
                                // A plain If with no ElseIf or Else: the marker covers the whole
                                // block, and the body runs from the header end to the end of
                                // lastClause, which leaves End If out.
                                var ifHeader = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.IfStatement);
                                if (ifHeader != null && lastClause != null) {
                                    SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(ifHeader.Span, snapNow);
                                    int bodyEnd = SpanExtensions.ToSnapshotSpan(lastClause.FullSpan, snapNow).End.Position;
                                    newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(st.Span, snapNow), SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(headerSpan.End, bodyEnd - headerSpan.End.Position))), CommentCategory.If));
                                }
                            }
                            break;
                        }
                    // Select gets a Switch preview from the header's end through the end of End
                    // Select, so unlike an If body this one includes the closing line.
                    case SyntaxKind.SelectBlock: {
                            var selectHeader = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.SelectStatement);
                            var selectEnd = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.EndSelectStatement);
                            if (selectHeader != null && selectEnd != null) {
                                SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(selectHeader.Span, snapNow);
                                SnapshotSpan endSpan = SpanExtensions.ToSnapshotSpan(selectEnd.Span, snapNow);
                                newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(st.Span, snapNow), SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(new SnapshotSpan(headerSpan.End, endSpan.End.Position - headerSpan.End.Position))), CommentCategory.Switch));
                            }
                            // Each Case block gets a Case marker and Case Else a Default marker,
                            // with the body from the case header's end to the block's FullSpan
                            // end.
                            foreach (SyntaxNode caseNode in st.ChildNodes()) {
                                SyntaxKind caseKind = caseNode.Kind();
                                if (caseKind == SyntaxKind.CaseBlock || caseKind == SyntaxKind.CaseElseBlock) {
                                    // The header kind matches the block kind: CaseStatement inside
                                    // a CaseBlock, CaseElseStatement inside a CaseElseBlock.
                                    var caseHeader = caseNode.ChildNodes().FirstOrDefault(p => p.Kind() == (caseKind == SyntaxKind.CaseBlock ? SyntaxKind.CaseStatement : SyntaxKind.CaseElseStatement));
                                    if (caseHeader != null) {
                                        SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(caseHeader.Span, snapNow);
                                        SnapshotSpan bodySpan = new SnapshotSpan(headerSpan.End, SpanExtensions.ToSnapshotSpan(caseNode.FullSpan, snapNow).End.Position - headerSpan.End.Position);
                                        SnapshotSpan trimmedSpan = SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(bodySpan));
                                        if (!trimmedSpan.IsEmpty) {
                                            bodySpan = trimmedSpan;
                                        }
                                        newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(caseNode.Span, snapNow), bodySpan, caseKind == SyntaxKind.CaseBlock ? CommentCategory.Case : CommentCategory.Default));
                                    }
                                }
                            }
                            break;
                        }
                    // A Try gets its own Try marker only when it has at least one Catch or
                    // Finally; each handler then gets a marker of its own.
                    case SyntaxKind.TryBlock: {
                            var firstHandler = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.CatchBlock || p.Kind() == SyntaxKind.FinallyBlock);
                            if (firstHandler != null) {
                                var tryHeader = st.ChildNodes().FirstOrDefault(p => p.Kind() == SyntaxKind.TryStatement);
                                if (tryHeader != null) {
                                    SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(tryHeader.Span, snapNow);
                                    // The Try body runs from the end of the Try statement to the
                                    // start of the first handler.
                                    SnapshotSpan bodySpan = new SnapshotSpan(headerSpan.End, SpanExtensions.ToSnapshotSpan(firstHandler.Span, snapNow).Start.Position - headerSpan.End.Position);
                                    SnapshotSpan trimmedSpan = SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(bodySpan));
                                    if (!trimmedSpan.IsEmpty) {
                                        bodySpan = trimmedSpan;
                                    }
                                    // The range starts at the block's FullSpan start, so leading
                                    // trivia such as indentation before Try is included, and it
                                    // ends where the first handler begins.
                                    newItem.GetMarkers().Add(new PreviewItem(new SnapshotSpan(snapNow, st.FullSpan.Start, firstHandler.Span.Start - st.FullSpan.Start), bodySpan, CommentCategory.Try));
                                }
                            }
                            // The last handler's body runs to the end of End Try, and every other
                            // handler ends with its own span. With a Catch at 200 to 260, a
                            // Finally at 260 to 300 and End Try at 300 to 307, the Catch body ends
                            // at 260 and the Finally body at 307.
                            var lastHandler = st.ChildNodes().LastOrDefault(p => p.Kind() == SyntaxKind.CatchBlock || p.Kind() == SyntaxKind.FinallyBlock);
                            var tryEnd = st.ChildNodes().LastOrDefault(p => p.Kind() == SyntaxKind.EndTryStatement);
                            foreach (SyntaxNode handler in st.ChildNodes()) {
                                SyntaxKind handlerKind = handler.Kind();
                                if (handlerKind == SyntaxKind.CatchBlock || handlerKind == SyntaxKind.FinallyBlock) {
                                    var handlerHeader = handler.ChildNodes().FirstOrDefault(p => p.Kind() == (handlerKind == SyntaxKind.CatchBlock ? SyntaxKind.CatchStatement : SyntaxKind.FinallyStatement));
                                    if (handlerHeader != null) {
                                        SnapshotSpan headerSpan = SpanExtensions.ToSnapshotSpan(handlerHeader.Span, snapNow);
                                        SyntaxNode handlerEnd = handler == lastHandler ? tryEnd : handler;
                                        SnapshotSpan bodySpan = new SnapshotSpan(headerSpan.End, SpanExtensions.ToSnapshotSpan(handlerEnd.Span, snapNow).End.Position - headerSpan.End.Position);
                                        SnapshotSpan trimmedSpan = SpanExtensions.TrimTrailingLineBreak(SpanExtensions.ExtendToLineStart(bodySpan));
                                        if (!trimmedSpan.IsEmpty) {
                                            bodySpan = trimmedSpan;
                                        }
                                        newItem.GetMarkers().Add(new PreviewItem(SpanExtensions.ToSnapshotSpan(handler.Span, snapNow), bodySpan, handlerKind == SyntaxKind.CatchBlock ? CommentCategory.Catch : CommentCategory.Finally));
                                    }
                                }
                            }
                            break;
                        }
                    // Kinds that get a block but have no preview case here, such as a multi-line
                    // Function lambda, are logged at Debug level together with the parent node's
                    // text.
                    default: {
                            DebugLog.LogMessageAt(LogLevel.Debug, String.Format("ParserVBasic._MountInnerCodeFlowBlocks, unhandled SyntaxNode kind: {0}, node: {1}", st.Kind().ToString(), csNode.GetText()));
                            break;
                        }
                }
            }
            // Recursion happens for every child, whether or not it became a block; jItemParent is
            // the new block when one was made, otherwise the unchanged parent.
            Parser_MountInnerCodeFlowBlocks(st, jItemParent, snapNow);
        }
    }
}
