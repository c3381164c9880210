/*
 * Holds the data for one node of the code map. Its layout position and height, its search entries,
 * owner kind, snapshot span, text and highlight style are all fixed by the constructor through
 * private setters. Only the connector, the label, the mouse-over flag and the collapsible region
 * can be changed afterwards, by the code that draws and wires up the node. The connector and label
 * start null, the collapsible starts unset, and the connector-lines list starts empty.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Shapes;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Outlining;

#endregion

/// <summary>
///   Item container used by the CodeMAP.
/// </summary>
internal sealed class CodeMapNode
{
  #region Fields.

  /// <summary>
  /// Layout values passed to the constructor; no public setter exists, so a node that needs a new
  /// position or height must be rebuilt.
  /// </summary>
  private double _positionX;
  private double _positionY;
  private double _height;

  /// <summary>
  /// The list passed to the constructor is stored by reference, so later changes the caller makes
  /// to that list show through GetEntries.
  /// </summary>
  private List<SearchRequest> _entries;
  private BranchKind _owner;
  private SnapshotSpan _span;

  private string _text;
  private HighlightNode _style;
  /// <summary>
  /// Null until SetConnector is called.
  /// </summary>
  private Line _connector;
  /// <summary>
  /// Created empty by the constructor and never replaced, so callers add and remove lines through
  /// the list that GetConnectorLines returns.
  /// </summary>
  private List<Line> _connectorLines;
  private TextBlock _label;
  private bool _isMouseOver;
  /// <summary>
  /// The constructor never sets this, so GetCollapsible returns null until SetCollapsible is
  /// called.
  /// </summary>
  private ICollapsible _collapsible;

  #endregion

  #region Construction.

  public CodeMapNode(double positionX, double positionY, double height,
    List<SearchRequest> entries, BranchKind owner, SnapshotSpan span,
    string text, HighlightNode style)
  {
    this.SetPositionX(positionX);
    this.SetPositionY(positionY);
    this.SetHeight(height);

    this.SetEntries(entries);
    this.SetOwner(owner);
    this.SetSpan(span);

    this.Text = text;
    this.SetStyle(style);

    // The connector and label are cleared here and assigned later through their public setters.
    this.SetConnector(null);
    this.SetLabel(null);
    this.SetConnectorLines(new List<Line>());
  }

  #endregion

  #region Accessors.

  public double GetPositionX()
  {
    return this._positionX;
  }

  private void SetPositionX(double value)
  {
    this._positionX = value;
  }

  public double GetPositionY()
  {
    return this._positionY;
  }

  private void SetPositionY(double value)
  {
    this._positionY = value;
  }

  public double GetHeight()
  {
    return this._height;
  }

  private void SetHeight(double value)
  {
    this._height = value;
  }

  public List<SearchRequest> GetEntries()
  {
    return this._entries;
  }

  private void SetEntries(List<SearchRequest> value)
  {
    this._entries = value;
  }

  public BranchKind GetOwner()
  {
    return this._owner;
  }

  private void SetOwner(BranchKind value)
  {
    this._owner = value;
  }

  public SnapshotSpan GetSpan()
  {
    return this._span;
  }

  private void SetSpan(SnapshotSpan value)
  {
    this._span = value;
  }

  public string Text
  {
    get { return this._text; }
    private set { this._text = value; }
  }

  public HighlightNode GetStyle()
  {
    return this._style;
  }

  private void SetStyle(HighlightNode value)
  {
    this._style = value;
  }

  public Line GetConnector()
  {
    return this._connector;
  }

  public void SetConnector(Line value)
  {
    this._connector = value;
  }

  public List<Line> GetConnectorLines()
  {
    return this._connectorLines;
  }

  private void SetConnectorLines(List<Line> value)
  {
    this._connectorLines = value;
  }

  public TextBlock GetLabel()
  {
    return this._label;
  }

  public void SetLabel(TextBlock value)
  {
    this._label = value;
  }

  public bool IsMouseOver
  {
    get { return this._isMouseOver; }
    set { this._isMouseOver = value; }
  }

  public ICollapsible GetCollapsible()
  {
    return this._collapsible;
  }

  public void SetCollapsible(ICollapsible value)
  {
    this._collapsible = value;
  }

  #endregion
}
