/*
 * Supplies a fixed maximum item count: GetMaxItems returns 10 on every call, with no setting or
 * state behind it.
 */
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Threading;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.TextManager.Interop;

internal static class LimitDefaults
{
    public static int GetMaxItems()
    {
        return 10;
    }
}
