/*
 * A mutable container that exposes a list of code map items, starting empty.
 */
using System.Collections.Generic;
using App.CodeMap;

internal sealed class ItemHolder {
    public List<CodeMapItem> Items = new List<CodeMapItem>();
}
