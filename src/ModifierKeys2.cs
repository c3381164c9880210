/*
 * Reports whether Alt, Ctrl or Shift is held by reading WPF's Keyboard state for both the left and
 * the right key of each pair. Either side being down is enough for a true result.
 */
using System.Windows.Input;

#region static class ModifierKeys2
internal static class ModifierKeys2
{
    ///////////////////////////////////////////////////////////////////////
    internal static bool IsAltDown()
    {
        // Masking with Down matters because GetKeyStates can also carry Toggled. Comparing the
        // whole value to Down would fail for a held key whose toggle bit is set.
        return (((Keyboard.GetKeyStates(Key.LeftAlt) & KeyStates.Down)
            == KeyStates.Down) || ((Keyboard.GetKeyStates(Key.RightAlt) & KeyStates.Down)
            == KeyStates.Down));
    }

    ///////////////////////////////////////////////////////////////////////
    internal static bool IsCtrlDown()
    {
        return (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down)
            == KeyStates.Down) || ((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down)
            == KeyStates.Down));
    }

    ///////////////////////////////////////////////////////////////////////
    internal static bool IsShiftDown()
    {
        return (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down)
            == KeyStates.Down) || ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down)
            == KeyStates.Down));
    }
}
#endregion
