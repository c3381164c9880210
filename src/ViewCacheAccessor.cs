/*
 * Returns the single BufferMethodTracker of a view, created on first request over the view's text
 * buffer.
 */
using Microsoft.VisualStudio.Text.Editor;

internal static class ViewCacheAccessor
{
   public static BufferMethodTracker GetViewCache(IWpfTextView wpfTextView)
   {
      return wpfTextView.Properties.GetOrCreateSingletonProperty(() => new BufferMethodTracker(wpfTextView.TextBuffer));
   }
}
