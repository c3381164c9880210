/*
 * Builds a tree of CodeBlockItem entries from a parser tree reached through Pgmr. Initialize
 * stores the function, parser, target collection, text view and line offset; AddNodeItems then
 * walks nodes and passes each included one to the AddNodeItem hook. Subclasses override the
 * virtual hooks to pick and label nodes, and call AddItem, which normalizes text and pins each
 * entry to a tracking point in the current snapshot.
 */
using System;
using System.Linq;
using EnvDTE;
using Programmar;
using App.CodeMap;

/// <summary>
/// Builds outline items from a parse tree.
/// </summary>
internal class OutlineNodeBuilder
{
  protected CodeFunction codeFunction;

  protected Pgmr pgmr;

  protected System.Collections.ObjectModel.ObservableCollection<CodeBlockItem> items;

  protected Microsoft.VisualStudio.Text.Editor.IWpfTextView textView;

  protected int lineOffset;

  public OutlineNodeBuilder()
  {
  }

  /// <summary>
  /// Must run before AddNodeItems or AddItem, which read these fields.
  /// </summary>
  public void Initialize(
    CodeFunction codeFunction, Pgmr pgmr,
    System.Collections.ObjectModel.ObservableCollection<CodeBlockItem> viewmodeles,
    Microsoft.VisualStudio.Text.Editor.IWpfTextView wpfTextView, int pgmroffset)
  {
    this.codeFunction = codeFunction;
    this.pgmr = pgmr;
    this.items = viewmodeles;
    this.textView = wpfTextView;
    this.lineOffset = pgmroffset;
  }

  public void AddNodeItems(int node, CodeBlockItem comment)
  {
    try
    {
      int nodeSymbol = pgmr.GetNodeSymbolID(node);
      string nodeSymbolName = pgmr.GetSymbolName(nodeSymbol);

      // Node id 0 and excluded symbols are skipped by descending to the first child and then
      // moving to the next sibling; an included node ends the walk there, leaving its children and
      // siblings to AddNodeItem.
      if ((nodeSymbol == 0) || (!IsNodeIncluded(nodeSymbolName)))
      {
        int nodeChild = pgmr.GetChild(node, 0);
        if (nodeChild != 0)
        {
          AddNodeItems(nodeChild, comment);
        }
        int nodeNextSibling = pgmr.GetNextSibling(node);
        if (nodeNextSibling != 0)
        {
          AddNodeItems(nodeNextSibling, comment);
        }
      }
      else
      {
        AddNodeItem(node, nodeSymbolName, comment);
      }

    }
    catch (Exception ex)
    {
      // Items already added stay in place when a later node throws.
      DebugLog.LogException(ex);
    }
  }

  public virtual string GetNodeLabel()
  {
    return string.Empty;
  }

  public virtual string GetDetailText()
  {
    return string.Empty;
  }

  public virtual bool IsNodeIncluded(string nodeSymbolName)
  {
    return true;
  }

  public virtual void AddNodeItem(int node, string nodeSymbolName, CodeBlockItem comment)
  {
  }

  public virtual string GetFunctionLabel(CodeFunction function)
  {
    return string.Empty;
  }

  /// <summary>
  /// Passes an empty item name.
  /// </summary>
  protected CodeBlockItem AddItem(string text, int node, CodeBlockItem parent, bool keepFormatting, bool isComplete)
  {
    return AddItem("", text, node, parent, keepFormatting, isComplete);
  }

  protected CodeBlockItem AddItem(string name, string text, int node, CodeBlockItem parent, bool keepFormatting, bool isComplete)
  {
    if (!keepFormatting)
    {
      text = NormalizeText(text);
    }
    // The " ..." suffix is appended after normalization, so its leading space is kept.
    if (!isComplete)
    {
      text += " ...";
    }

    // The tracking point is null when the node's line is outside the snapshot.
    var item = new CodeBlockItem(name, text, GetTrackingPoint(node));
    item.ParentItem = parent;
    // Items without a parent go into the collection given to Initialize; others go under their
    // parent.
    if (parent == null)
    {
      items.Add(item);
    }
    else
    {
      parent.Items.Add(item);
    }
    item.Location = GetTrackingPoint(node);
    item.IsExpanded = true;
    return item;
  }

  protected virtual string NormalizeText(string text)
  {
    // For example "a\t  b" loses the tab to give "a  b", and the loop turns that into "a b"; four
    // spaces take two passes because each Replace halves them.
    string result = text.Replace(Environment.NewLine, string.Empty);
    result = result.Replace("\t", string.Empty);
    bool hasDoubleSpaces = true;
    while (hasDoubleSpaces)
    {
      result = result.Replace("  ", " ");
      hasDoubleSpaces = result.Contains("  ");
    }
    return result;
  }

  private Microsoft.VisualStudio.Text.ITrackingPoint GetTrackingPoint(int node)
  {
    Microsoft.VisualStudio.Text.ITextSnapshot snapshot = textView.TextBuffer.CurrentSnapshot;
    int valuePos = pgmr.GetValuePos(node);
    int lineNumber = pgmr.GetInputLineNumber(valuePos);
    // Column is 0-based from the line start, e.g. value position 25 on a line starting at 20 gives
    // 5.
    int column = valuePos - pgmr.GetInputLinePos(lineNumber);

    Microsoft.VisualStudio.Text.ITextSnapshotLine line = null;
    try
    {
      // Parser lines and lineOffset (the member's first line) are 1-based, snapshot lines 0-based;
      // an out-of-range line yields null.
      line = snapshot.GetLineFromLineNumber(lineOffset + lineNumber - 2);
    }
    catch
    {
    }

    if (line != null)
    {
      try
      {
        // Positive tracking puts text inserted exactly at the point before it.
        return snapshot.CreateTrackingPoint(line.Start.Position + column, Microsoft.VisualStudio.Text.PointTrackingMode.Positive);
      }
      catch (Exception ex)
      {
        DebugLog.LogException("_TrackingPointAtCodeElementStart: Exception creating TrackingPoint", ex);
      }
    }
    return null;
  }
}
