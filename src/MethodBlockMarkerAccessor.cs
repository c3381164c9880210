/*
 * Returns the single method-block marker of a view, bound to the view's named adornment layer. It
 * logs a message and returns null when the layer is missing.
 */
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;

internal static class MethodBlockMarkerAccessor
{
   public static MethodBlockMarker GetMethodBlockMarker(IWpfTextView wpfTextView)
   {
      var layer = wpfTextView.GetAdornmentLayer("CS14MethodBlockHighlightAdornmentLayer");
      if (layer == null)
      {
         DebugLog.LogMessage("MethodBlockMarkerAccessor - layer is null");
         return null;
      }

      // The singleton is keyed by type, so the layer passed on the first call stays with the
      // marker for the life of the view.
      var marker = wpfTextView.Properties.GetOrCreateSingletonProperty(() => new MethodBlockMarker(layer, wpfTextView));
      if (marker == null)
      {
         DebugLog.LogMessage("MethodBlockMarkerAccessor - marker is null");
      }

      return marker;
   }
}
