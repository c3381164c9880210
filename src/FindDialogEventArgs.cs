using System;

/// <summary>
/// Raised when the find dialog closes with Find or Replace: the action and the zero-based result
/// set to fill.
/// </summary>
internal sealed class FindDialogEventArgs : System.EventArgs
{
  private FindAction _Action;
  private int _Index;

  public FindDialogEventArgs(FindAction action, int set)
  {
    Action(action);
    Index(set);
  }

  public FindAction Action()
  {
    return _Action;
  }

  public void Action(FindAction e)
  {
    this._Action = e;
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
