// Stands in for the grammar engine's COM interface Programmar.Pgmr (an outside COM library with
// grammar files Grammars\CS.GMR and VB.GMR, neither of which can be had here). Only the members
// the Code Flow Explorer calls are declared. The coclass PgmrClass does the work with Roslyn.
namespace Programmar
{
    /// <summary>
    /// A grammar driven parser: set the grammar, the input and the start symbol, parse, then walk
    /// the parse tree. Nodes and symbols are numbered from 1; 0 means none.
    /// </summary>
    internal interface Pgmr
    {
        void SetGrammar(string path);

        void SetInputString(string input);

        int GetSymbolID(string symbolName);

        void SetStartSymbol(int symbolId);

        void Parse();

        int GetNumErrors();

        string GetErrorDescription(int index);

        int GetRoot();

        int GetNodeSymbolID(int node);

        string GetSymbolName(int symbolId);

        int GetChild(int node, int index);

        int GetNextSibling(int node);

        int GetParent(int node);

        int GetNumChildren(int node);

        /// <summary>
        /// The input text the node covers.
        /// </summary>
        string GetValue(int node);

        /// <summary>
        /// The 0-based input offset where the node starts.
        /// </summary>
        int GetValuePos(int node);

        /// <summary>
        /// The 1-based input line that holds the offset.
        /// </summary>
        int GetInputLineNumber(int pos);

        /// <summary>
        /// The 0-based input offset where the 1-based line starts.
        /// </summary>
        int GetInputLinePos(int line);
    }
}
