using System;
using System.Collections.ObjectModel;

/// <summary>
///   The copy/paste history shared by all text views: the most recent text first, each text once,
///   at most nine entries, one for each number key that pastes it (1 pastes the first).
/// </summary>
internal sealed class RecentItemsHistory
{
  #region Fields.

  private const int MaxItems = 9;

  private readonly ObservableCollection<HistoryEntry> _items = new ObservableCollection<HistoryEntry>();

  #endregion

  #region Properties.

  /// <summary>
  ///   The entries, most recent first; an entry's key is its position counted from 1.
  /// </summary>
  public ObservableCollection<HistoryEntry> Items
  {
    get { return this._items; }
  }

  #endregion

  #region Methods.

  /// <summary>
  ///   Puts the text at the top of the history. A text already in the history moves to the top
  ///   instead of standing twice; past nine entries the oldest is dropped. Null or empty text
  ///   (an empty clipboard) is not recorded.
  /// </summary>
  public void AddToRecent(string text)
  {
    if (string.IsNullOrEmpty(text))
    {
      return;
    }

    for (int i = this._items.Count - 1; i >= 0; i--)
    {
      if (string.Equals(this._items[i].Text, text, StringComparison.Ordinal))
      {
        this._items.RemoveAt(i);
      }
    }

    this._items.Insert(0, new HistoryEntry(text, 1));
    while (this._items.Count > MaxItems)
    {
      this._items.RemoveAt(this._items.Count - 1);
    }

    for (int i = 0; i < this._items.Count; i++)
    {
      this._items[i].Key = i + 1;
    }
  }

  /// <summary>
  ///   The text of the most recent entry; empty while the history is empty.
  /// </summary>
  public string GetCurrentValue()
  {
    return this._items.Count > 0 ? this._items[0].Text : string.Empty;
  }

  /// <summary>
  ///   The shortened display text of the most recent entry; empty while the history is empty.
  /// </summary>
  public string GetCurrentDisplay()
  {
    return this._items.Count > 0 ? this._items[0].DisplayText : string.Empty;
  }

  #endregion
}
