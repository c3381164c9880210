#region Using Directives

using System;

#endregion

/// <summary>
///   Event data carrying an index.
/// </summary>
internal sealed class IndexEventArgs : EventArgs
{
  private int _index;

  /// <summary>
  /// Event data that carries one integer index, which stays settable after construction.
  /// </summary>
  public IndexEventArgs(int index)
  {
    this.SetIndex(index);
  }

  public int GetIndex()
  {
    return this._index;
  }

  public void SetIndex(int index)
  {
    this._index = index;
  }
}
