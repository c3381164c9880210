/*
 * Tests a tracker that parses a C# or Visual Basic text buffer into a tree of code elements, and
 * checks several things it offers: element kinds, names, spans, flat node lists, refreshes after
 * edits, region markers, code-flow blocks, position lookups and signature texts. Most tests build
 * a stub buffer and tracker through Parse and then read the finished tree at once. Edit tests go
 * through EditAndRefresh, which changes the buffer, requests a refresh and blocks until the
 * tracker raises its change event. A few tests wire up EnvDTE proxies from CodeFlowExplorerTests
 * to stand in for the project, or call a non-public member through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.VisualStudio.Text;
using VsEditorTools.Stubs;
using Xunit;

// Mono can fail to load an assembly that two test classes load first at the same moment (Roslyn
// here), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParserTests
{
    /// <summary>
    /// One member of each kind a type can hold (field, constructor, destructor, overriding property
    /// with accessors, static operator, method with if/else), followed by an enum. The tests can
    /// then check kinds, file order and modifiers in a single parse.
    /// </summary>
    private const string CSharpSource =
        "using System;\n" +
        "namespace Demo\n" +
        "{\n" +
        "    public class Widget : Base, IDisposable\n" +
        "    {\n" +
        "        private int count;\n" +
        "        public Widget(int n) { count = n; }\n" +
        "        ~Widget() { }\n" +
        "        public override string Name { get { return \"w\"; } set { } }\n" +
        "        public static Widget operator +(Widget a, Widget b) { return a; }\n" +
        "        public void Run(int times, string label)\n" +
        "        {\n" +
        "            if (times > 0)\n" +
        "            {\n" +
        "                times--;\n" +
        "            }\n" +
        "            else\n" +
        "            {\n" +
        "                times++;\n" +
        "            }\n" +
        "        }\n" +
        "    }\n" +
        "    enum Color { Red, Green }\n" +
        "}\n";

    /// <summary>
    /// The buffer comes back through the out parameter so that tests can read span texts and edit
    /// it. The parse mode is Ready once this returns, so callers read the tree directly without
    /// waiting.
    /// </summary>
    private static BufferMethodTracker Parse(string text, string contentType, out StubTextBuffer buffer)
    {
        buffer = new StubTextBuffer(text, contentType);
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        tracker.SetParserFlag(true);
        return tracker;
    }

    /// <summary>
    /// Gives "Kind Name", such as "Class Widget" or "Operator operator +". Element lists can then
    /// be compared as strings through Select.
    /// </summary>
    private static string Describe(CodeModelElement element)
    {
        return element.GetKind() + " " + element.GetName();
    }

    /// <summary>
    /// Spans are read against the current snapshot, so a span taken before an edit may no longer
    /// point at the same text.
    /// </summary>
    private static string Text(ITextBuffer buffer, Span span)
    {
        return buffer.CurrentSnapshot.GetText(span);
    }

    [Fact]
    public void CSharpDocumentGivesItsElementTree()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(CSharpSource, "CSharp", out buffer);

        // The single member of the root is the namespace, because using directives produce no
        // element.
        Assert.Equal(TrackerState.Ready, tracker.GetParseMode());
        NamespaceNode ns = Assert.IsType<NamespaceNode>(tracker.GetRootNode().GetMembers().Single());
        Assert.Equal("Demo", ns.GetName());
        // The enum is listed after the class because members keep the order they have in the file.
        Assert.Equal(new[] { "Class Widget", "Enum Color" }, ns.GetMembers().Select(Describe));

        TypeDeclarationWrapper widget = (TypeDeclarationWrapper)ns.GetMembers()[0];
        Assert.Equal(AccessModifier.Public, widget.GetAccess());
        Assert.Equal("Base", widget.GetBaseTypeName());
        Assert.Equal(new[] { "IDisposable" }, widget.GetInterfaces());
        // The destructor keeps its tilde and the operator is named "operator +", so names follow
        // the declaration text and not just the identifier.
        Assert.Equal(new[] { "Field count", "Constructor Widget", "Destructor ~Widget", "Property Name", "Operator operator +", "Function Run" },
            widget.GetMembers().Select(Describe));
        // Index 5 is Run, the sixth member above, and its qualified name joins namespace, type and
        // member with dots.
        Assert.Equal("Demo.Widget.Run", widget.GetMembers()[5].GetQualifiedName());

        // Element spans point at the names; the method body lies between its braces.
        CodeModelElement run = widget.GetMembers()[5];
        Assert.Equal("Run", Text(buffer, run.GetElementSpan()));
        Assert.StartsWith("\n            if (times > 0)", Text(buffer, run.GetBodySpan()));
        Assert.EndsWith("}\n        ", Text(buffer, run.GetBodySpan()));

        // Index 3 is the property, and its accessors are its own child elements.
        PropertyCodeItem name = (PropertyCodeItem)widget.GetMembers()[3];
        Assert.True(name.IsOverride());
        Assert.Equal(new[] { "PropertyAccessor get", "PropertyAccessor set" }, name.GetMembers().Select(Describe));
        // Index 4 is the operator, which is declared static.
        Assert.True(widget.GetMembers()[4].GetIsStatic());

        // The flat list holds the namespace, the types and the accessors, in file order.
        Assert.Equal(new[] { "Namespace Demo", "Class Widget", "PropertyAccessor get", "PropertyAccessor set", "Enum Color" },
            tracker.GetTopLevelNodes().Select(Describe));

        // A configuration whose DEBUG flag property is false parses "#if DEBUG" as inactive.
        EnvDTE.Property flag = CodeFlowExplorerTests.Proxy<EnvDTE.Property>(m => m == "get_Name" ? "DefineDebug" : m == "get_Value" ? (object)false : null);
        // Builds a chain of proxies: project, then its configuration manager, then the active
        // configuration, whose properties enumerate a single DefineDebug property whose value is
        // false. Each proxy answers only the members named in its lambda and returns null for any
        // other.
        EnvDTE.Configuration release = CodeFlowExplorerTests.Proxy<EnvDTE.Configuration>(m => m == "get_Properties"
            ? CodeFlowExplorerTests.Proxy<EnvDTE.Properties>(n => n == "GetEnumerator" ? new[] { flag }.GetEnumerator() : null) : null);
        EnvDTE.Project project = CodeFlowExplorerTests.Proxy<EnvDTE.Project>(m => m == "get_ConfigurationManager"
            ? CodeFlowExplorerTests.Proxy<EnvDTE.ConfigurationManager>(n => n == "get_ActiveConfiguration" ? release : null) : null);
        // A fresh tracker whose buffer holds both branches of #if DEBUG.
        tracker = new BufferMethodTracker(new StubTextBuffer("#if DEBUG\nclass Debugged { }\n#else\nclass Released { }\n#endif\n", "CSharp"));
        // The project item is attached before the parse is requested, so the parse can find the
        // configuration through its containing project.
        tracker.SetProjectItem(CodeFlowExplorerTests.Proxy<EnvDTE.ProjectItem>(m => m == "get_ContainingProject" ? project : null));
        tracker.SetParserFlag(true);
        // Only Released remains, so the DEBUG branch counted as inactive and gave no element.
        Assert.Equal("Class Released", Describe(tracker.GetRootNode().GetMembers().Single()));
    }

    /// <summary>
    /// The same shape in Visual Basic: an Inherits line, a field, Sub New, an Overrides function
    /// with Select Case and an auto property.
    /// </summary>
    private const string VisualBasicSource =
        "Imports System\n" +
        "Namespace Demo\n" +
        "    Public Class Widget\n" +
        "        Inherits Base\n" +
        "        Private count As Integer\n" +
        "        Public Sub New(n As Integer)\n" +
        "            count = n\n" +
        "        End Sub\n" +
        "        Public Overrides Function Run(times As Integer) As String\n" +
        "            Select Case times\n" +
        "                Case 1\n" +
        "                    Return \"one\"\n" +
        "                Case Else\n" +
        "                    Return \"many\"\n" +
        "            End Select\n" +
        "        End Function\n" +
        "        Public Property Name As String\n" +
        "    End Class\n" +
        "End Namespace\n";

    [Fact]
    public void VisualBasicDocumentGivesItsElementTree()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(VisualBasicSource, "Basic", out buffer);

        NamespaceNode ns = Assert.IsType<NamespaceNode>(tracker.GetRootNode().GetMembers().Single());
        TypeDeclarationWrapper widget = Assert.IsAssignableFrom<TypeDeclarationWrapper>(ns.GetMembers().Single());
        Assert.Equal("Widget", widget.GetName());
        Assert.Equal("Base", widget.GetBaseTypeName());
        Assert.Equal(new[] { "Field count", "Constructor New", "Function Run", "Property Name" }, widget.GetMembers().Select(Describe));
        // A field declared Private reports Private access.
        Assert.Equal(AccessModifier.Private, widget.GetMembers()[0].GetAccess());

        // Index 2 is Run, after the field and Sub New. Across the whole tree there are six
        // elements in Visual Basic: namespace, class, field, constructor, function and property.
        FunctionNode run = (FunctionNode)widget.GetMembers()[2];
        Assert.True(run.IsOverride());
        // For a Visual Basic function the keyword is the return type after As.
        Assert.Equal("String", run.GetKeyword());
        Assert.Equal("Run", Text(buffer, run.GetElementSpan()));
        Assert.Contains("Select Case times", Text(buffer, run.GetBodySpan()));

        // Every element is a top-level node in Visual Basic.
        Assert.Equal(6, tracker.GetTopLevelNodes().Count);
    }

    /// <summary>
    /// Edits the buffer, asks the tracker for the refresh an edit gives and waits for its change
    /// event.
    /// </summary>
    internal static SearchEventArgs EditAndRefresh(BufferMethodTracker tracker, StubTextBuffer buffer, string oldText, string newText, bool lineCountChanged)
    {
        // The handler may run on another thread, so the event records the result and the reset
        // event signals that it has arrived.
        SearchEventArgs received = null;
        ManualResetEvent done = new ManualResetEvent(false);
        // The listener is registered before the edit so that the change event cannot fire before
        // anyone listens.
        tracker.CreateEventListener_TaggerIsStillNeeded((sender, e) => { received = e; done.Set(); });
        // Only the first occurrence of oldText is replaced, so it must be present and unique
        // enough to pick the intended spot.
        int at = buffer.CurrentSnapshot.GetText().IndexOf(oldText);
        buffer.Replace(new Span(at, oldText.Length), newText);
        // Tests pass true when the edit adds or removes lines, which asks for the refresh that
        // kind of edit gives.
        tracker.SetActive(lineCountChanged);
        // Fails the test if no change event arrives within ten seconds.
        Assert.True(done.WaitOne(10000));
        Assert.Equal(TrackerState.Ready, tracker.GetParseMode());
        return received;
    }

    [Fact]
    public void EditWithinALineReportsAddedRemovedAndRenamedItems()
    {
        StubTextBuffer buffer;
        // A one-line source, so every edit below stays within a line unless it adds breaks.
        BufferMethodTracker tracker = Parse("namespace N { class A { void M() { } } class B { } }", "CSharp", out buffer);
        NamespaceNode ns = (NamespaceNode)tracker.GetRootNode().GetMembers()[0];
        // Kept so that a later check can show that the rename reuses this same instance.
        CodeModelElement a = ns.GetMembers()[0];

        // Replacing class B with struct S reports S as added in primarySpans, B as removed in
        // secondarySpans, and nothing as renamed.
        SearchEventArgs e = EditAndRefresh(tracker, buffer, "class B { }", "struct S { }", false);

        Assert.Equal(new[] { "Struct S" }, e.document.primarySpans.Select(Describe));
        Assert.Equal(new[] { "Class B" }, e.document.secondarySpans.Select(Describe));
        Assert.Empty(e.document.labeledSpans);
        Assert.Equal(new[] { "Class A", "Struct S" }, ns.GetMembers().Select(Describe));

        // Renaming A to Z must update the existing element and not replace it.
        e = EditAndRefresh(tracker, buffer, "class A", "class Z", false);

        // The existing element is kept and renamed; the pair gives its former name.
        Tuple<CodeModelElement, string> renamed = e.document.labeledSpans.Single();
        Assert.Same(a, renamed.Item1);
        Assert.Equal("Z", a.GetName());
        Assert.Equal("A", renamed.Item2);
        Assert.Equal("N.Z", a.GetQualifiedName());
        // The members' qualified names follow the renamed type.
        CodeModelElement m = ((CodeModelContext)a).GetMembers().Single();
        Assert.Equal("N.Z.M", m.GetQualifiedName());

        // A parameter typed into the list: the member is reported with its new parameters and key.
        e = EditAndRefresh(tracker, buffer, "()", "(int n)", false);
        // The changed member shows up among labeledSpans, the same list that carries renames.
        Assert.Same(m, e.document.labeledSpans.Single().Item1);
        // The key is the qualified name, then the override flag and the parameter types, each
        // after a '#'.
        Assert.Equal("N.Z.M#False#int", SymbolKeyFormatter.FormatKey(m));
        // A static modifier, then a new return type: the key and the type text follow.
        EditAndRefresh(tracker, buffer, "{ void", "{ static void", false);
        // With static the key reads "N.Z.Mstatic##False#int", so the modifier text sits after the
        // name and before the override flag.
        Assert.Equal("N.Z.Mstatic##False#int", SymbolKeyFormatter.FormatKey(m));
        EditAndRefresh(tracker, buffer, "static void", "static int", false);
        // The return type text follows the edit from void to int.
        Assert.Equal("int", ((TokenFlagWalker)m).GetKeyword());

        // The same in Visual Basic.
        BufferMethodTracker vb = Parse(VisualBasicSource, "Basic", out buffer);
        // The function is found by its type among the flat nodes, because every Visual Basic
        // element is one.
        FunctionNode run = vb.GetTopLevelNodes().OfType<FunctionNode>().Single();
        EditAndRefresh(vb, buffer, "Class Widget", "Class Gadget", false);
        // The member's qualified name follows the renamed class without the member being reparsed.
        Assert.Equal("Demo.Gadget.Run", run.GetQualifiedName());
        e = EditAndRefresh(vb, buffer, "(times As Integer) As", "(times As Integer, label As String) As", false);
        Assert.Same(run, e.document.labeledSpans.Single().Item1);
        // Parameter types are joined with ", ", and True marks the Overrides modifier.
        Assert.Equal("Demo.Gadget.Run#True#Integer, String", SymbolKeyFormatter.FormatKey(run));
        EditAndRefresh(vb, buffer, "Overrides ", "", false);
        // Dropping Overrides turns the flag to False.
        Assert.Equal("Demo.Gadget.Run#False#Integer, String", SymbolKeyFormatter.FormatKey(run));
    }

    [Fact]
    public void EditAddingLinesReportsWhatItAddedAndRemoved()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(VisualBasicSource, "Basic", out buffer);
        TypeDeclarationWrapper widget = (TypeDeclarationWrapper)((NamespaceNode)tracker.GetRootNode().GetMembers()[0]).GetMembers()[0];
        CodeModelElement run = widget.GetMembers()[2];

        // The replacement adds two lines, so lineCountChanged is true.
        SearchEventArgs e = EditAndRefresh(tracker, buffer, "        Public Property Name As String\n", "        Public Event Done As EventHandler\n        Sub Stop()\n        End Sub\n", true);

        // After this refresh the event's isComplete is true.
        Assert.True(e.isComplete);
        Assert.Equal(new[] { "Event Done", "Function Stop" }, e.document.primarySpans.Select(Describe));
        Assert.Equal(new[] { "Property Name" }, e.document.secondarySpans.Select(Describe));
        Assert.Equal(new[] { "Field count", "Constructor New", "Function Run", "Event Done", "Function Stop" }, widget.GetMembers().Select(Describe));
        // Run keeps its index and instance, so unchanged members survive the refresh.
        Assert.Same(run, widget.GetMembers()[2]);

        // A new line above a class: its namespace is removed and added again, and the history
        // finds the members under it with the body a jump goes to.
        tracker = Parse(CSharpSource, "CSharp", out buffer);
        // Inserting a blank line above the class reports the whole namespace as added.
        e = EditAndRefresh(tracker, buffer, "{\n    public class Widget", "{\n    \n    public class Widget", true);
        Assert.Equal(new[] { "Namespace Demo" }, e.document.primarySpans.Select(Describe));
        // Run is looked up again after the refresh, and the checks below run against this
        // instance.
        run = tracker.GetAllNodes().Single(n => n.GetName() == "Run");
        RecentItem recent = new RecentItem(SymbolKeyFormatter.FormatKey(run), "Run", "", "", "");
        // GetCodeElement is not public, so it is reached through reflection. It resolves a history
        // entry's key back to an element of the tracker.
        MethodInfo lookup = typeof(RecentItem).GetMethod("GetCodeElement", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Same(run, lookup.Invoke(recent, new object[] { tracker }));
        // The body tracking span still lands on the method body after the line was inserted.
        Assert.StartsWith("\n            if (times > 0)", Text(buffer, run.GetBodyTrackingSpan().GetSpan(buffer.CurrentSnapshot)));
    }

    [Fact]
    public void MemberLookupsFindCSharpMembers()
    {
        StubTextBuffer buffer = new StubTextBuffer(CSharpSource, "CSharp");
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        // A file just opened: the view has started a parse without waiting, and the history lookup
        // asks again and waits for it.
        tracker.SetParserFlag(false);
        // Calling with false first and then true mirrors a just-opened file, as the comment above
        // describes.
        tracker.SetParserFlag(true);
        CodeModelElement run = tracker.GetAllNodes().Single(n => n.GetName() == "Run");
        StubTextView view = new StubTextView(buffer);

        // The full body span starts at the modifiers, while the element span starts at the name.
        Assert.StartsWith("public void Run(int times", CodeElementSpans.GetFullBodySnapshotSpan(run, view).Value.GetText());
        // The code element span starts where the element span does.
        Assert.Equal(run.GetElementSpan().Start, CodeElementSpans.GetCodeElementSpan(run, view).Value.Start);
        RecentItem recent = new RecentItem(SymbolKeyFormatter.FormatKey(run), "Run", "", "", "");
        MethodInfo lookup = typeof(RecentItem).GetMethod("GetCodeElement", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Same(run, lookup.Invoke(recent, new object[] { tracker }));
        // The element's tracking span is available after the history lookup.
        Assert.NotNull(run.GetElementTrackingSpan());
    }

    [Fact]
    public void RegionsGiveNestedMarkersInBothLanguages()
    {
        StubTextBuffer buffer;
        // Outer holds Inner, and Last follows at the same level as Outer.
        BufferMethodTracker cs = Parse(
            "class C\n{\n    #region Outer\n    #region Inner\n    int a;\n    #endregion\n    #endregion\n    #region Last\n    #endregion\n}\n",
            "CSharp", out buffer);

        // Only the outermost regions are top-level markers, and Inner is a child of Outer.
        Assert.Equal(new[] { "Outer", "Last" }, cs.GetMarkers().Select(m => m.GetName()));
        Assert.Equal("Inner", cs.GetMarkers()[0].GetChildren().Single().GetName());
        // The pending list holds all three regions, nested or not.
        Assert.Equal(3, cs.GetPendingMarkers().Count);
        int inner = buffer.CurrentSnapshot.GetText().IndexOf("int a");
        // A position inside nested regions gives the innermost one.
        Assert.Equal("Inner", cs.GetMarkerAtPosition(inner).GetName());

        BufferMethodTracker vb = Parse("Module M\n#Region \"Setup\"\n    Dim a As Integer\n#End Region\nEnd Module\n", "Basic", out buffer);
        // The name is trimmed of quotes, so the check holds whether or not the Visual Basic region
        // name keeps them.
        Assert.Equal("Setup", vb.GetMarkers().Single().GetName().Trim('"'));
    }

    /// <summary>
    /// One method holding each statement kind that gets a code-flow block: if/else, switch with a
    /// case and a default, for wrapping foreach wrapping while, and try/catch/finally.
    /// </summary>
    private const string FlowSource =
        "class C\n" +
        "{\n" +
        "    void Run(int n, int[] items)\n" +
        "    {\n" +
        "        if (n > 0)\n" +
        "        {\n" +
        "            n--;\n" +
        "        }\n" +
        "        else\n" +
        "        {\n" +
        "            n++;\n" +
        "        }\n" +
        "        switch (n)\n" +
        "        {\n" +
        "            case 1:\n" +
        "                n = 2;\n" +
        "                break;\n" +
        "            default:\n" +
        "                break;\n" +
        "        }\n" +
        "        for (int i = 0; i < n; i++)\n" +
        "        {\n" +
        "            foreach (int item in items)\n" +
        "            {\n" +
        "                while (n > item) { n--; }\n" +
        "            }\n" +
        "        }\n" +
        "        try\n" +
        "        {\n" +
        "            n = 1 / n;\n" +
        "        }\n" +
        "        catch (System.Exception)\n" +
        "        {\n" +
        "            n = 0;\n" +
        "        }\n" +
        "        finally\n" +
        "        {\n" +
        "            n++;\n" +
        "        }\n" +
        "    }\n" +
        "}\n";

    /// <summary>
    /// Writes a block as "Category:Text" followed by its children in parentheses, recursively. For
    /// example a for holding a foreach gives "For:for(ForEach:foreach(...))".
    /// </summary>
    private static string Flow(HighlightNode node)
    {
        // A block without children gets no parentheses.
        string inner = node.GetEntries().Count == 0 ? string.Empty : "(" + string.Join(" ", node.GetEntries().Select(Flow)) + ")";
        return node.GetCategory() + ":" + node.Text + inner;
    }

    [Fact]
    public void StatementsGiveTheirCodeFlowBlockTree()
    {
        StubTextBuffer buffer;
        // Visual Studio buffers end lines with "\r\n", which the preview spans expect.
        BufferMethodTracker tracker = Parse(FlowSource.Replace("\n", "\r\n"), "CSharp", out buffer);
        // The source has no namespace, so the type is the root's first member.
        TypeDeclarationWrapper type = (TypeDeclarationWrapper)tracker.GetRootNode().GetMembers()[0];
        MemberSignature run = (MemberSignature)type.GetMembers()[0];

        // The method has a single block, which holds its statements' blocks in file order.
        HighlightNode method = run.GetEntries().Single();
        Assert.Equal("Method:Run(If:if Switch:switch For:for(ForEach:foreach(While:while)) Try:try)", Flow(method));
        // The method's block also nests in its type's block, which the code-flow lines walk.
        Assert.Same(method, type.GetEntries().Single().GetEntries().Single());
        // The method's preview starts at the line of its opening brace.
        Assert.StartsWith("{\n    if (n > 0)", method.GetMarkers().Single().GetSpanText());

        // if/else: the if part and the else part; switch: the block and each section ending in
        // break; try: the try, catch and finally parts.
        Assert.Equal(new[] { CommentCategory.If, CommentCategory.Else }, method.GetEntries()[0].GetMarkers().Select(m => m.GetOwner()).ToArray());
        // In C# the default section also has the Case category. Visual Basic's Case Else gets
        // Default.
        Assert.Equal(new[] { CommentCategory.Switch, CommentCategory.Case, CommentCategory.Case }, method.GetEntries()[1].GetMarkers().Select(m => m.GetOwner()).ToArray());
        Assert.Equal(new[] { CommentCategory.Try, CommentCategory.Catch, CommentCategory.Finally }, method.GetEntries()[3].GetMarkers().Select(m => m.GetOwner()).ToArray());
        // The catch preview is its braces and body, with indentation reduced and "\n" line breaks,
        // even though the buffer uses "\r\n".
        Assert.Equal("{\n    n = 0;\n}", method.GetEntries()[3].GetMarkers()[1].GetSpanText());
        // The full span of the if block starts at the if keyword.
        Assert.StartsWith("if (n > 0)", method.GetEntries()[0].GetFullSpan().GetText());
    }

    [Fact]
    public void VisualBasicSelectGivesItsCodeFlowBlocks()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(VisualBasicSource, "Basic", out buffer);
        FunctionNode run = tracker.GetTopLevelNodes().OfType<FunctionNode>().Single();

        HighlightNode method = run.GetEntries().Single();
        // Select Case has the Switch category, and the block text is "Switch".
        Assert.Equal("Method:Run(Switch:Switch)", Flow(method));
        Assert.Equal(new[] { CommentCategory.Switch, CommentCategory.Case, CommentCategory.Default }, method.GetEntries()[0].GetMarkers().Select(m => m.GetOwner()).ToArray());
        // The method gets its preview, and in this buffer of "\n" line breaks each case keeps
        // its last character.
        Assert.StartsWith("Run(times As Integer) As String", method.GetMarkers().Single().GetSpanText());
        // Skip(1) drops the Select block's own marker, leaving one marker per case.
        Assert.Equal(new[] { "Return \"one\"", "Return \"many\"" }, method.GetEntries()[0].GetMarkers().Skip(1).Select(m => m.GetSpanText()));
    }

    [Fact]
    public void PositionQueriesFindTheNodeAtAPosition()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(CSharpSource, "CSharp", out buffer);
        string text = buffer.CurrentSnapshot.GetText();

        int inBody = text.IndexOf("times--");
        // A position inside the body finds the innermost element, Run. The owner lookup gives its
        // type, and the block lookup gives the namespace.
        Assert.Equal("Run", tracker.FindNodeAtPosition(inBody).GetName());
        Assert.Equal("Widget", tracker.FindOwnerNodeAt(inBody).GetName());
        Assert.Equal("Demo", tracker.FindBlockNodeAt(inBody).GetName());
        // Enum members are elements too, so a position on Red finds Red.
        Assert.Equal("Red", tracker.FindNodeAtPosition(text.IndexOf("Red")).GetName());
        // Position 0 lies in the using directive, which belongs to no element, so the result is
        // null.
        Assert.Null(tracker.FindNodeAtPosition(0));

        // After an edit above, positions still find their nodes through the tracking spans.
        buffer.Insert(0, "// header\n");
        // "// header\n" is ten characters, so the old position plus 10 is the same text, still
        // found through the tracking spans.
        Assert.Equal("Run", tracker.FindNodeAtPosition(inBody + 10).GetName());

        // The types that intersect a span, in file order.
        SnapshotSpan all = new SnapshotSpan(buffer.CurrentSnapshot, 0, buffer.CurrentSnapshot.Length);
        // The namespace is not included, only types.
        Assert.Equal(new[] { "Widget", "Color" }, tracker.FindNodesInSpan(all).Select(n => n.GetName()));
    }

    [Fact]
    public void FormattersGiveTheCodeMapTexts()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(CSharpSource, "CSharp", out buffer);
        TypeDeclarationWrapper widget = (TypeDeclarationWrapper)((NamespaceNode)tracker.GetRootNode().GetMembers()[0]).GetMembers()[0];
        CodeModelElement run = widget.GetMembers()[5];
        SignatureFormatter formatter = new SignatureFormatter();

        // The description puts the base type and interfaces after a colon that follows the name
        // directly.
        Assert.Equal("public class Widget: Base, IDisposable", formatter.FormatDescription(widget, CodeContextKind.CSharp, "", ""));
        // The signature lists parameter types only, without names.
        Assert.Equal("public void Run(int, string)", formatter.FormatSignature(run, CodeContextKind.CSharp, ""));
        Assert.Equal("public string Name", formatter.FormatSignature(widget.GetMembers()[3], CodeContextKind.CSharp, ""));
        // FormatEnumMember is applied to a field here and gives access, type and name.
        Assert.Equal("private int count", formatter.FormatEnumMember(widget.GetMembers()[0]));
        Assert.Equal("Demo.Widget.Run#False#int, string", SymbolKeyFormatter.FormatKey(run));
        // Passing a name and a number puts the name in place of the element's own and appends "~"
        // with the number.
        Assert.Equal("Demo.Widget.Stop#False#int, string~2", SymbolKeyFormatter.FormatKey(run, "Stop", 2));

        BufferMethodTracker vb = Parse(VisualBasicSource, "Basic", out buffer);
        FunctionNode vbRun = vb.GetTopLevelNodes().OfType<FunctionNode>().Single();
        // The Visual Basic signature puts the return type after As.
        Assert.Equal("Public Run(Integer) As String", formatter.FormatSignature(vbRun, CodeContextKind.VB, ""));
    }

    [Fact]
    public void SnapshotParseIsDoneWhenRequestedAndKeepsWholeDeclarations()
    {
        StubTextBuffer buffer = new StubTextBuffer(CSharpSource, "CSharp");
        PresenterHost host = new PresenterHost(buffer);
        // A PresenterHost and not a tracker, where false still parses, as the comment below
        // describes.
        host.SetParserFlag(false);

        // Parsed on the calling thread: the nodes are there as soon as the request returns.
        CodeModelElement color = host.GetTopLevelNodes().Single(n => n.GetName() == "Color");
        // The display span covers the whole declaration, while the element span covers only the
        // name.
        Assert.Equal("enum Color { Red, Green }", Text(buffer, color.GetDisplaySpan()));
        // The host keeps the snapshot it parsed, which is the buffer's current one.
        Assert.Same(buffer.CurrentSnapshot, host.GetSnapshot());
    }

    [Fact]
    public void OtherContentGetsNoParserAndNoNodes()
    {
        StubTextBuffer buffer;
        // "text" is neither CSharp nor Basic.
        BufferMethodTracker tracker = Parse("class C { }", "text", out buffer);

        // Such content gets LanguageKind.CMLangNA and stays Idle.
        Assert.Equal(LanguageKind.CMLangNA, tracker.GetTagParser());
        Assert.Equal(TrackerState.Idle, tracker.GetParseMode());
        Assert.Null(tracker.FindNodeAtPosition(3));
        // For content without a parser the span query gives null, not an empty list.
        Assert.Null(tracker.FindNodesInSpan(new SnapshotSpan(buffer.CurrentSnapshot, 0, 5)));
    }
}
