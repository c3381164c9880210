/// <summary>
///   A history entry with its full text, a shortened display text and a key.
/// </summary>
internal sealed class HistoryEntry
{
  #region Fields.

  private string _text;

  private string _displayText;

  private int _key;

  #endregion

  #region Construction.

  /// <summary>
  /// Display text is cut to 150 characters plus "...", and then dedented; for example, 200
  /// characters become 150 plus "..." before dedent. A null text throws.
  /// </summary>
  public HistoryEntry(string text, int key)
  {
    this.Text = text;
    this.DisplayText = TextHelpers.Dedent(text.Length > 150 ? text.Substring(0, 150) + "..." : text);
    this.Key = key;
  }

  #endregion

  #region Properties.

  public string Text
  {
    get { return this._text; }
    set { this._text = value; }
  }

  public string DisplayText
  {
    get { return this._displayText; }
    set { this._displayText = value; }
  }

  public int Key
  {
    get { return this._key; }
    set { this._key = value; }
  }

  #endregion
}
