/// <summary>
/// Navigation over the parse tree of the grammar engine. Nodes are numbered; 0 means no node.
/// Symbol ids name the grammar symbol a node stands for.
/// </summary>
internal interface IParseTreeAccess
{
    int GetParent(int node);

    /// <summary>
    /// The child at the given index, or 0 when there is none.
    /// </summary>
    int GetChild(int node, int index);

    /// <summary>
    /// The source text the node covers.
    /// </summary>
    string GetValue(int node);

    int GetNextSibling(int node);

    string GetSymbolName(int symbolId);

    int GetNodeSymbolID(int node);
}
