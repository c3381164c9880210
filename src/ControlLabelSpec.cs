/*
 * Holds a WinForms control together with a key, display text and tooltip, each stored through its
 * Set method.
 */
using System.Windows.Forms;

internal sealed partial class ControlLabelSpec
{
  private Control control;
  private string key;
  private string text;
  private string toolTip;

  public ControlLabelSpec(Control control, string key, string text, string toolTip)
  {
    SetControl(control);
    SetKey(key);
    SetText(text);
    SetToolTip(toolTip);
  }

  /// <summary>
  /// This overload never calls SetKey.
  /// </summary>
  public ControlLabelSpec(Control control, string text, string toolTip)
  {
    SetControl(control);
    SetText(text);
    SetToolTip(toolTip);
  }
}
