/*
 * Looks up the marker scroll map margin stored in a text view's property bag under a fixed key.
 * When the key is missing, the file name is logged and null is returned.
 */
using Microsoft.VisualStudio.Text;

internal static class ScrollMapAccess
{
    public static MarkerScrollMapMargin GetScrollMap(Microsoft.VisualStudio.Text.Editor.ITextView textView)
    {
        MarkerScrollMapMargin scrollMap = null;
        bool b = textView.Properties.TryGetProperty<MarkerScrollMapMargin>(
            "CS14ScrollMap877", out scrollMap);
        if (!b)
        {
            DebugLog.LogFormat("Cannot retrieve scroll map for {0}", new object[] { TextViewHelpers.GetFileName(textView.TextBuffer) });
        }

        return scrollMap;
    }
}
