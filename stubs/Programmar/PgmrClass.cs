// Stands in for the grammar engine's coclass Programmar.PgmrClass (outside COM library). Instead
// of reading a grammar file it hands the input to Roslyn: the grammar file name chooses the
// language (CS.GMR: C#, VB.GMR: Visual Basic; the file itself is not read) and the Roslyn syntax
// tree is exposed as the engine's parse tree, each node named after the grammar symbol the outline
// builders look for (PgmrClass.CSharp.cs, PgmrClass.VisualBasic.cs). Also serves IParseTreeAccess,
// which callers get by casting the engine.
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace Programmar
{
    internal sealed partial class PgmrClass : Pgmr, IParseTreeAccess
    {
        private sealed class ParseNode
        {
            public int Symbol;
            public int Start;
            public int End;
            public int Parent;
            public readonly List<int> Children = new List<int>();
        }

        private enum Language
        {
            None,
            CSharp,
            VisualBasic
        }

        private readonly List<string> symbolNames = new List<string> { string.Empty };
        private readonly Dictionary<string, int> symbolIds = new Dictionary<string, int>(StringComparer.Ordinal);
        private readonly List<ParseNode> nodes = new List<ParseNode>();
        private readonly List<string> errors = new List<string>();
        private readonly List<int> lineStarts = new List<int>();
        private Language language;
        private string input = string.Empty;
        private int startSymbol;
        private int root;
        // Roslyn offset of the first input character (VB input is parsed inside a wrapper).
        private int inputOffset;

        public void SetGrammar(string path)
        {
            string name = path ?? string.Empty;
            int slash = Math.Max(name.LastIndexOf('\\'), name.LastIndexOf('/'));
            name = name.Substring(slash + 1);
            if (name.Equals("CS.GMR", StringComparison.OrdinalIgnoreCase))
                language = Language.CSharp;
            else if (name.Equals("VB.GMR", StringComparison.OrdinalIgnoreCase))
                language = Language.VisualBasic;
            else
                language = Language.None;
        }

        public void SetInputString(string input)
        {
            this.input = input ?? string.Empty;
            lineStarts.Clear();
            lineStarts.Add(0);
            for (int i = 0; i < this.input.Length; i++)
            {
                if (this.input[i] == '\n')
                    lineStarts.Add(i + 1);
            }
        }

        public int GetSymbolID(string symbolName)
        {
            int id;
            if (!symbolIds.TryGetValue(symbolName, out id))
            {
                id = symbolNames.Count;
                symbolNames.Add(symbolName);
                symbolIds.Add(symbolName, id);
            }
            return id;
        }

        public void SetStartSymbol(int symbolId)
        {
            startSymbol = symbolId;
        }

        public void Parse()
        {
            nodes.Clear();
            nodes.Add(null);
            errors.Clear();
            root = 0;
            inputOffset = 0;
            string start = GetSymbolName(startSymbol);
            if (start.Length == 0)
            {
                errors.Add("No start symbol set.");
                return;
            }
            switch (language)
            {
                case Language.CSharp:
                    ParseCSharp(start);
                    break;
                case Language.VisualBasic:
                    ParseVisualBasic(start);
                    break;
                default:
                    errors.Add("No grammar loaded.");
                    break;
            }
        }

        public int GetNumErrors()
        {
            return errors.Count;
        }

        public string GetErrorDescription(int index)
        {
            return index >= 0 && index < errors.Count ? errors[index] : string.Empty;
        }

        public int GetRoot()
        {
            return root;
        }

        public int GetNodeSymbolID(int node)
        {
            return IsNode(node) ? nodes[node].Symbol : 0;
        }

        public string GetSymbolName(int symbolId)
        {
            return symbolId > 0 && symbolId < symbolNames.Count ? symbolNames[symbolId] : string.Empty;
        }

        public int GetChild(int node, int index)
        {
            if (!IsNode(node) || index < 0 || index >= nodes[node].Children.Count)
                return 0;
            return nodes[node].Children[index];
        }

        public int GetNextSibling(int node)
        {
            if (!IsNode(node) || nodes[node].Parent == 0)
                return 0;
            List<int> siblings = nodes[nodes[node].Parent].Children;
            int index = siblings.IndexOf(node);
            return index + 1 < siblings.Count ? siblings[index + 1] : 0;
        }

        public int GetParent(int node)
        {
            return IsNode(node) ? nodes[node].Parent : 0;
        }

        public int GetNumChildren(int node)
        {
            return IsNode(node) ? nodes[node].Children.Count : 0;
        }

        public string GetValue(int node)
        {
            if (!IsNode(node))
                return string.Empty;
            return input.Substring(nodes[node].Start, nodes[node].End - nodes[node].Start);
        }

        public int GetValuePos(int node)
        {
            return IsNode(node) ? nodes[node].Start : 0;
        }

        public int GetInputLineNumber(int pos)
        {
            int index = lineStarts.BinarySearch(pos);
            return index >= 0 ? index + 1 : ~index;
        }

        public int GetInputLinePos(int line)
        {
            return line >= 1 && line <= lineStarts.Count ? lineStarts[line - 1] : 0;
        }

        private bool IsNode(int node)
        {
            return node > 0 && node < nodes.Count;
        }

        /// <summary>
        /// Adds a node over a Roslyn span (made relative to the input) under the parent.
        /// </summary>
        private int AddNode(string symbol, int start, int end, int parent)
        {
            start = Math.Max(0, Math.Min(input.Length, start - inputOffset));
            end = Math.Max(start, Math.Min(input.Length, end - inputOffset));
            ParseNode node = new ParseNode { Symbol = GetSymbolID(symbol), Start = start, End = end, Parent = parent };
            nodes.Add(node);
            int id = nodes.Count - 1;
            if (parent != 0)
                nodes[parent].Children.Add(id);
            return id;
        }

        /// <summary>
        /// Adds a node over a list of Roslyn nodes, whose children they become; an empty list
        /// gives an empty node at the given position.
        /// </summary>
        private int AddGroup<T>(string symbol, IReadOnlyList<T> items, int emptyPos, int parent, Func<T, int, int> addItem) where T : SyntaxNode
        {
            int start = items.Count > 0 ? items[0].Span.Start : emptyPos;
            int end = items.Count > 0 ? items[items.Count - 1].Span.End : emptyPos;
            int id = AddNode(symbol, start, end, parent);
            foreach (T item in items)
                addItem(item, id);
            return id;
        }

        private void AddErrors(IEnumerable<Diagnostic> diagnostics)
        {
            foreach (Diagnostic diagnostic in diagnostics)
            {
                if (diagnostic.Severity != DiagnosticSeverity.Error)
                    continue;
                int pos = Math.Max(0, Math.Min(input.Length, diagnostic.Location.SourceSpan.Start - inputOffset));
                errors.Add(string.Format("Line {0}: {1}", GetInputLineNumber(pos), diagnostic.GetMessage()));
            }
        }
    }
}
