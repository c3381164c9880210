/*
 * An editor key processor that keeps the latest key event it sees, including events already
 * handled, so callers can ask whether Control, Shift or Alt is held. Each query reads the
 * modifiers from that event's keyboard device and answers false before any event has arrived or
 * when the read throws.
 */
using System;
using Microsoft.VisualStudio.Text.Editor;
using System.Windows.Input;

/// <summary>
/// Remembers the last key event so that the state of the
/// modifier keys can be queried
/// </summary>
internal sealed class ModifierKeyProcessor : KeyProcessor
{
  KeyEventArgs _KeyEventArgs;
  public ModifierKeyProcessor()
  {
  }
  /// <summary>
  /// Returning true means keys handled by other processors still update the stored event.
  /// </summary>
  public override bool IsInterestedInHandledEvents
  {
    get { return true; }
  }
  public bool IsControlDown()
  {
    if (_KeyEventArgs == null) return false;

    try
    {
      // KeyboardDevice.Modifiers reports the device's current state, which may be newer than the
      // stored event.
      return ((_KeyEventArgs.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return false;
    }
  }
  public bool IsShiftDown()
  {
    if (_KeyEventArgs == null) return false;
    try
    {
      return ((_KeyEventArgs.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return false;
    }
  }
  public bool IsAltDown()
  {
    if (_KeyEventArgs == null) return false;
    try
    {
      return ((_KeyEventArgs.KeyboardDevice.Modifiers & ModifierKeys.Alt) != 0);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return false;
    }
  }
  public override void PreviewKeyDown(KeyEventArgs e)
  {
    _KeyEventArgs = e;
    try
    {
      base.PreviewKeyDown(e);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
  public override void PreviewKeyUp(KeyEventArgs e)
  {
    _KeyEventArgs = e;
    try
    {
      base.PreviewKeyDown(e);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
    }
  }
}
