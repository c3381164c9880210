using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.Text;
using VsEditorTools.Stubs;
using Xunit;

public class ParserTests
{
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

    private static BufferMethodTracker Parse(string text, string contentType, out StubTextBuffer buffer)
    {
        buffer = new StubTextBuffer(text, contentType);
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        tracker.SetParserFlag(true);
        return tracker;
    }

    private static string Describe(CodeElement2 element)
    {
        return element.GetKind() + " " + element.GetName();
    }

    private static string Text(ITextBuffer buffer, Span span)
    {
        return buffer.CurrentSnapshot.GetText(span);
    }

    [Fact]
    public void CSharpDocumentGivesItsElementTree()
    {
        StubTextBuffer buffer;
        BufferMethodTracker tracker = Parse(CSharpSource, "CSharp", out buffer);

        Assert.Equal(TrackerState.Ready, tracker.GetParseMode());
        NamespaceNode ns = Assert.IsType<NamespaceNode>(tracker.GetRootNode().GetMembers().Single());
        Assert.Equal("Demo", ns.GetName());
        Assert.Equal(new[] { "Class Widget", "Enum Color" }, ns.GetMembers().Select(Describe));

        TypeDeclarationWrapper widget = (TypeDeclarationWrapper)ns.GetMembers()[0];
        Assert.Equal(AccessModifier.Public, widget.GetAccess());
        Assert.Equal("Base", widget.GetBaseTypeName());
        Assert.Equal(new[] { "IDisposable" }, widget.GetInterfaces());
        Assert.Equal(new[] { "Field count", "Constructor Widget", "Destructor ~Widget", "Property Name", "Operator operator +", "Function Run" },
            widget.GetMembers().Select(Describe));
        Assert.Equal("Demo.Widget.Run", widget.GetMembers()[5].GetQualifiedName());

        // Element spans point at the names; the method body lies between its braces.
        CodeElement2 run = widget.GetMembers()[5];
        Assert.Equal("Run", Text(buffer, run.GetElementSpan()));
        Assert.StartsWith("\n            if (times > 0)", Text(buffer, run.GetBodySpan()));
        Assert.EndsWith("}\n        ", Text(buffer, run.GetBodySpan()));

        PropertyCodeItem name = (PropertyCodeItem)widget.GetMembers()[3];
        Assert.True(name.IsOverride());
        Assert.Equal(new[] { "PropertyAccessor get", "PropertyAccessor set" }, name.GetMembers().Select(Describe));
        Assert.True(widget.GetMembers()[4].GetIsStatic());

        // The flat list holds the namespace, the types and the accessors, in file order.
        Assert.Equal(new[] { "Namespace Demo", "Class Widget", "PropertyAccessor get", "PropertyAccessor set", "Enum Color" },
            tracker.GetTopLevelNodes().Select(Describe));
    }
}
