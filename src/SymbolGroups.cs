/*
 * Bundles three lists of tracked span nodes: symbols, references, and nodes each paired with a
 * string label. The constructor stores the given list references, so later changes made through
 * either holder are seen by both.
 */
using System;
using System.Collections.Generic;

internal sealed class SymbolGroups
{
   public List<TrackedSpanNode> Symbols;
   public List<TrackedSpanNode> References;
   public List<Tuple<TrackedSpanNode, string>> Labeled;

   public SymbolGroups(List<TrackedSpanNode> symbols, List<TrackedSpanNode> references, List<Tuple<TrackedSpanNode, string>> labeled)
   {
      Symbols = symbols;
      References = references;
      Labeled = labeled;
   }
}
