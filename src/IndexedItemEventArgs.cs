/*
 * Event data that pairs a code element state with an integer index; each has a getter method and a
 * same-named setter overload, and the constructor sets both.
 */
using System;

internal sealed class IndexedItemEventArgs : System.EventArgs
{
  private CodeElementState _Element;
  private int _Index;

  public IndexedItemEventArgs(CodeElementState e, int ghs)
  {
    Element(e);
    Index(ghs);
  }

  public CodeElementState Element()
  {
    return _Element;
  }

  public void Element(CodeElementState e)
  {
    this._Element = e;
  }

  public int Index()
  {
    return _Index;
  }

  public void Index(int e)
  {
    this._Index = e;
  }
}
