/*
 * Intercepts mouse-wheel events in the text view and, when the pointer is over the code map
 * margin, scrolls that margin's content instead of the editor. The margin is found in the view's
 * property bag, cached, and used until the view goes away; otherwise the event goes to the base
 * processor.
 */
using System;
using System.Windows.Input;

using Microsoft.VisualStudio.Text.Editor;

using App.CodeMap;

/// <summary>
/// Scrolls the code map margin with the mouse wheel while the mouse is over it.
/// </summary>
internal sealed class CodeMapMouseProcessor : MouseProcessorBase {
    private App.CodeMap.CodeMapMargin codeMapMargin;
    private readonly IWpfTextView textView;

    public CodeMapMouseProcessor(IWpfTextView textView) {
        this.textView = textView;
    }

    public override void PreprocessMouseWheel(MouseWheelEventArgs e) {
        try {
            if (codeMapMargin == null) {
                // The lookup is repeated on each wheel event until the property is present, then
                // the cached margin is reused.
                textView.Properties.TryGetProperty<App.CodeMap.CodeMapMargin>("CS14CodeMapMarginUI", out codeMapMargin);
            }
            if (codeMapMargin != null && codeMapMargin.IsMouseOver) {
                int offset = 0;
                // A negative Delta (wheel turned toward the user) moves the content down by 50, a
                // positive one moves it up by 50, and a Delta of 0 scrolls nothing but still
                // swallows the event.
                if (e.Delta < 0) {
                    offset = 50;
                }
                else if (e.Delta > 0) {
                    offset = -50;
                }
                if (offset != 0) {
                    codeMapMargin.ContentScrollViewer().ScrollToVerticalOffset(codeMapMargin.ContentScrollViewer().VerticalOffset + offset);
                }
                // Marking the event handled stops the editor from scrolling too.
                e.Handled = true;
                return;
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
        // Reached when the margin is missing or not under the pointer, or when the block above
        // threw.
        try {
            base.PreprocessMouseWheel(e);
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
}
