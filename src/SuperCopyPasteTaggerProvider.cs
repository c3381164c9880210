/*
 * Exports a view tagger provider for text and projection content. It creates a HighlightTagger
 * only for the view's own top buffer and returns null for any other buffer, for a null view, or
 * after an exception.
 */
using System;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;

/// <summary>
/// Provides the highlight tagger for a text view
/// </summary>
[Export(typeof(IViewTaggerProvider))]
[TagType(typeof(TextMarkerTag))]
[ContentType("text")]
[ContentType("projection")]
internal sealed class SuperCopyPasteTaggerProvider : IViewTaggerProvider {
    #region IViewTaggerProvider Members

    public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag {
        try {
            if (textView == null)
                return null;

            // A view can present several buffers, such as the sources of a projection. Tagging
            // only the top buffer gives each view a single highlight tagger.
            if (textView.TextBuffer != buffer)
                return null;

            // The as cast yields null when the requested tag type is one HighlightTagger does not
            // produce. That case is logged and null is returned.
            ITagger<T> tagger = new HighlightTagger(textView) as ITagger<T>;

            if (tagger == null) {
                DebugLog.LogMessage("MarkerTaggerProvider.CreateTagger - tagger is null");
            }
            return tagger;
        } catch (Exception e) {
            DebugLog.LogException(e);
            return null;
        }
    }
    #endregion IViewTaggerProvider Members
}
