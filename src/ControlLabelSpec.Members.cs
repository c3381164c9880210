using System;
using System.Windows.Forms;

/// <summary>
/// The rest of ControlLabelSpec: a setting found by the options search, that is the control
/// that shows it, the key of its page, its text and the tool tip shown with it.
/// </summary>
internal sealed partial class ControlLabelSpec
{
  public Control GetControl()
  {
    return control;
  }

  public void SetControl(Control value)
  {
    control = value;
  }

  public void SetKey(string value)
  {
    key = value;
  }

  public string GetText()
  {
    return text;
  }

  public void SetText(string value)
  {
    text = value;
  }

  public string GetToolTip()
  {
    return toolTip;
  }

  public void SetToolTip(string value)
  {
    toolTip = value;
  }

  /// <summary>
  /// A control's text as a setting name: without the mnemonic ampersands, the closing colon and
  /// the surrounding blanks.
  /// </summary>
  public static string GetSettingName(Control control)
  {
    string name = control.Text ?? string.Empty;
    name = name.Replace("&&", "\u0001").Replace("&", string.Empty).Replace("\u0001", "&");
    return name.Trim().TrimEnd(':').Trim();
  }

  /// <summary>
  /// True when every word of the search text occurs in the setting's text, ignoring case; a search
  /// text without words matches every setting.
  /// </summary>
  public bool MatchesSearch(string searchText)
  {
    string name = text ?? string.Empty;
    foreach (string word in searchText.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
    {
      if (name.IndexOf(word, StringComparison.OrdinalIgnoreCase) < 0)
      {
        return false;
      }
    }
    return true;
  }
}
