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
}
