/*
 * Checks the block trees that the C# and Visual Basic outline builders make from one parsed
 * method. Each test gives Outline a source, the header text that starts the member and the text
 * that ends it. Outline parses that slice with the engine and has the builder fill a root item.
 * Describe then flattens the tree into one line per row: reserved word, text and 1-based buffer
 * line, indented two spaces a level. The test compares that whole string. InterfaceProxy poses as
 * the editor view and the DTE code function by answering each member by name.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using App.CodeMap;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Programmar;
using VsEditorTools.Stubs;
using Xunit;

public class CodeFlowExplorerTests
{
    private const string CSharpSource =
        "class Demo\n" +
        "{\n" +
        "    public void Run(int n)\n" +
        "    {\n" +
        "        if (n > 0)\n" +
        "        {\n" +
        "            Go();\n" +
        "        }\n" +
        "        else\n" +
        "        {\n" +
        "            Stop();\n" +
        "        }\n" +
        "        for (int i = 0; i < n; i++)\n" +
        "        {\n" +
        "            Go();\n" +
        "        }\n" +
        "        switch (n)\n" +
        "        {\n" +
        "            case 1:\n" +
        "            case 2:\n" +
        "                Go();\n" +
        "                break;\n" +
        "            default:\n" +
        "                break;\n" +
        "        }\n" +
        "        try\n" +
        "        {\n" +
        "            while (n > 0) n--;\n" +
        "        }\n" +
        "        catch (Exception ex)\n" +
        "        {\n" +
        "            Stop();\n" +
        "        }\n" +
        "    }\n" +
        "}\n";

    private const string VbSource =
        "Class Demo\n" +
        "    Public Sub Run(ByVal n As Integer)\n" +
        "        If n > 0 Then\n" +
        "            Go()\n" +
        "        ElseIf n < 0 Then\n" +
        "            Halt()\n" +
        "        Else\n" +
        "            n = 1\n" +
        "        End If\n" +
        "        For i = 1 To 10 Step 2\n" +
        "            Go()\n" +
        "        Next\n" +
        "        Select Case n\n" +
        "            Case 1, 2\n" +
        "                Go()\n" +
        "            Case Else\n" +
        "                Halt()\n" +
        "        End Select\n" +
        "        Do\n" +
        "            n -= 1\n" +
        "        Loop While n > 0\n" +
        "    End Sub\n" +
        "End Class\n";

    /// <summary>
    /// Answers interface calls by member name, for the editor view and the DTE code element and project.
    /// </summary>
    private sealed class InterfaceProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly Type type;
        /// <summary>
        /// Maps the called member's name to the value the call returns; property getters arrive as
        /// get_ plus the property name.
        /// </summary>
        private readonly Func<string, object> answer;

        public InterfaceProxy(Type type, Func<string, object> answer) : base(type)
        {
            this.type = type;
            this.answer = answer;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Lets the transparent proxy be cast to any interface the proxied type is or extends, so a
        /// cast to a base interface such as ITextView succeeds.
        /// </summary>
        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(type);
        }

        public override IMessage Invoke(IMessage msg)
        {
            // Arguments are not looked at, so every overload of a member with the same name gets
            // the same answer.
            IMethodCallMessage call = (IMethodCallMessage)msg;
            return new ReturnMessage(answer(call.MethodName), null, 0, call.LogicalCallContext, call);
        }
    }

    internal static T Proxy<T>(Func<string, object> answer)
    {
        // The transparent proxy routes each call made on it to Invoke above.
        return (T)new InterfaceProxy(typeof(T), answer).GetTransparentProxy();
    }

    /// <summary>
    /// Parses the member that starts with the header text, as GrammarParseCommand joins the engine
    /// and the outline builder, and describes the tree: reserved word, text and 1-based line.
    /// </summary>
    private static string Outline(OutlineNodeBuilder builder, string source, string header, string end, CodeFunction function)
    {
        StubTextBuffer buffer = new StubTextBuffer(source, "code");
        // Mono can't make an object of the WPF view interface (it has no WPF); the builder only
        // asks the view for its buffer, a member of the base interface ITextView, so a view that
        // serves ITextView is handed over in the WPF view's place.
        IWpfTextView view = Unsafe.As<IWpfTextView>(Proxy<ITextView>(name => name == "get_TextBuffer" ? buffer : null));
        // If the header is missing, start is -1 and the next IndexOf throws
        // ArgumentOutOfRangeException.
        int start = source.IndexOf(header, StringComparison.Ordinal);
        // The end text is searched for from the header on and is kept in the slice. With end "\n
        // }", only a brace indented by exactly four spaces matches, so the nested braces at eight
        // or more are passed over and the slice stops at the method's own closing brace.
        int stop = source.IndexOf(end, start, StringComparison.Ordinal) + end.Length;
        // For CSharpSource the header sits on the third line, so firstLine is 3; the expected
        // lines, such as @5 for the if, are counted over the whole buffer, not the slice.
        int firstLine = buffer.CurrentSnapshot.GetLineNumberFromPosition(start) + 1;

        Pgmr engine = new PgmrClass();
        ObservableCollection<CodeBlockItem> items = new ObservableCollection<CodeBlockItem>();
        // The builder is set up before the grammar is loaded because the grammar file name and the
        // start symbol name both come from what it returns.
        builder.Initialize(function, engine, items, view, firstLine);
        engine.SetGrammar(@"C:\Extension\Grammars\" + builder.GetNodeLabel());
        engine.SetInputString(source.Substring(start, stop - start));
        engine.SetStartSymbol(engine.GetSymbolID(builder.GetDetailText()));
        engine.Parse();

        // The root row has no location; Describe starts from its children, so that null is never
        // read.
        CodeBlockItem method = new CodeBlockItem("Run", "", (ITrackingPoint)null);
        items.Add(method);
        builder.AddNodeItems(engine.GetRoot(), method);

        StringBuilder text = new StringBuilder();
        Describe(method.Items, buffer.CurrentSnapshot, "", text);
        return text.ToString();
    }

    private static void Describe(Collection<CodeBlockItem> items, ITextSnapshot snapshot, string indent, StringBuilder text)
    {
        foreach (CodeBlockItem item in items)
        {
            // Each row's tracking point is read on the current snapshot and turned into a 1-based
            // line.
            int line = snapshot.GetLineNumberFromPosition(item.Location.GetPosition(snapshot)) + 1;
            // Reserved word and text are joined with nothing between them, so any space in "if n >
            // 0" comes from those values.
            text.Append(indent).Append(item.ReservedWord).Append(item.Text).Append(" @").Append(line).Append('\n');
            Describe(item.Items, snapshot, indent + "  ", text);
        }
    }

    [Fact]
    public void CSharpMethodGivesItsBlockTree()
    {
        string outline = Outline(new CSharpOutlineProvider(), CSharpSource, "public void Run", "\n    }", null);

        // Case labels 1 and 2 become one row at the first label's line, and the switch row itself
        // has no trailing dots.
        Assert.Equal(
            "if n > 0 ... @5\n" +
            "else ... @9\n" +
            "for int i = 0; i < n; i++ ... @13\n" +
            "switch n @17\n" +
            "  case 1, 2 ... @19\n" +
            "  case default ... @23\n" +
            "while n > 0 ... @28\n",
            outline);
    }

    [Fact]
    public void CSharpElseIfChainLinesUpAndLoopsShowTheirHeaders()
    {
        string source =
            "class Demo\n" +
            "{\n" +
            "    int Pick(int[] values, int n)\n" +
            "    {\n" +
            "        if (n == 1) return 1;\n" +
            "        else if (n == 2)\n" +
            "        {\n" +
            "            foreach (int v in values)\n" +
            "            {\n" +
            "                do { n--; } while (n > v);\n" +
            "            }\n" +
            "        }\n" +
            "        else return 0;\n" +
            "        return n;\n" +
            "    }\n" +
            "}\n";

        string outline = Outline(new CSharpOutlineProvider(), source, "int Pick", "\n    }", null);

        // The else-if chain stays at one level with each link at its own line, and the do loop
        // inside foreach shows its while condition.
        Assert.Equal(
            "if n == 1 ... @5\n" +
            "else if n == 2 ... @6\n" +
            "  foreach int v in values ... @8\n" +
            "    do... while n > v ... @10\n" +
            "else ... @13\n",
            outline);
    }

    [Fact]
    public void VisualBasicMethodGivesItsBlockTree()
    {
        // Only the FunctionKind getter answers, with Sub; every other member gives null. The enum
        // is boxed to object so the conditional has one type shared with the null branch.
        CodeFunction function = Proxy<CodeFunction>(name => name == "get_FunctionKind" ? (object)vsCMFunction.vsCMFunctionSub : null);
        // "End Sub" is kept at the end of the slice.
        string outline = Outline(new VbBlockSyntaxMapper(), VbSource, "Public Sub Run", "End Sub", function);

        Assert.Equal(
            "If n > 0 ... @3\n" +
            "ElseIf n < 0 ... @5\n" +
            "Else ... @7\n" +
            "For i=1 To 10 Step 2 ... @10\n" +
            "Select Case n @13\n" +
            "  Case 1, 2 ... @14\n" +
            "  Case Else ... @16\n" +
            "Do ... @19\n" +
            "Loop While n > 0 ... @21\n" +
            // The VB builder adds an empty row after each Loop line.
            " ... @21\n",
            outline);
    }
}
