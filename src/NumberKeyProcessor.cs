/*
 * Key processor for one text view. While it is armed, presses of digits 1–9 on the main row or the
 * numeric keypad raise NumberPressed, and the key is marked handled so the editor does not receive
 * it. When the processor is not armed, or for any other key, the press goes to the base processor.
 * An exception during handling is logged, and the key is then passed to the base processor.
 */
using System;
using System.Windows.Input;
using Microsoft.VisualStudio.Text.Editor;

internal sealed class NumberKeyProcessor : KeyProcessor
{
    private readonly IWpfTextView _view;
    /// <summary>
    /// Starts false, so every key passes through until a caller sets IsArmed.
    /// </summary>
    private bool _isArmed;

    internal NumberKeyProcessor(IWpfTextView view)
    {
        _view = view;
    }

    internal event EventHandler<NumberKeyEventArgs> NumberPressed;

    protected void OnNumberPressed(NumberKey key)
    {
        EventHandler<NumberKeyEventArgs> local = NumberPressed;
        if (local != null)
        {
            local(this, new NumberKeyEventArgs(key));
        }
    }

    public bool IsArmed
    {
        get { return _isArmed; }
        set { _isArmed = value; }
    }

    /// <summary>
    /// Returning true makes the editor call PreviewKeyDown even for keys that another processor has
    /// already marked handled.
    /// </summary>
    public override bool IsInterestedInHandledEvents
    {
        get { return true; }
    }

    public override void PreviewKeyDown(KeyEventArgs args)
    {
        try
        {
            if (!IsArmed)
            {
                base.PreviewKeyDown(args);
                return;
            }

            // The event is raised before the base handler runs, and args is marked handled, so the
            // digit goes to the history and not into the editor.
            Action<NumberKey> raise = key =>
            {
                OnNumberPressed(key);
                base.PreviewKeyDown(args);
                args.Handled = true;
            };

            // D0 and NumPad0 fall to default, so zero is never captured.
            switch (args.Key)
            {
                case Key.D1:
                case Key.NumPad1:
                    raise(NumberKey.One);
                    break;
                case Key.D2:
                case Key.NumPad2:
                    raise(NumberKey.Two);
                    break;
                case Key.D3:
                case Key.NumPad3:
                    raise(NumberKey.Three);
                    break;
                case Key.D4:
                case Key.NumPad4:
                    raise(NumberKey.Four);
                    break;
                case Key.D5:
                case Key.NumPad5:
                    raise(NumberKey.Five);
                    break;
                case Key.D6:
                case Key.NumPad6:
                    raise(NumberKey.Six);
                    break;
                case Key.D7:
                case Key.NumPad7:
                    raise(NumberKey.Seven);
                    break;
                case Key.D8:
                case Key.NumPad8:
                    raise(NumberKey.Eight);
                    break;
                case Key.D9:
                case Key.NumPad9:
                    raise(NumberKey.Nine);
                    break;
                default:
                    base.PreviewKeyDown(args);
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
            base.PreviewKeyDown(args);
        }
    }

    /// <summary>
    /// Each value equals its digit, e.g. NumPad7 gives Seven, so casting to int yields 1–9.
    /// </summary>
    internal enum NumberKey
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9
    }

    internal sealed class NumberKeyEventArgs : EventArgs
    {
        public NumberKeyEventArgs(NumberKey key)
        {
            Key = key;
        }

        public NumberKey Key { get; private set; }
    }
}
