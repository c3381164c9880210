/*
 * MEF-exported view tagger provider for text and projection content that supplies TextMarkerTag
 * taggers backed by ReviewMarkerSpansTagger.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(IViewTaggerProvider))]
[ContentType("projection")]
[ContentType("text")]
[TagType(typeof(TextMarkerTag))]
sealed class MarkerTaggerProvider
   : IViewTaggerProvider {
    #region Methods

    ITagger<T> IViewTaggerProvider.CreateTagger<T>(
       ITextView textView,
       ITextBuffer buffer
   ) {
        try {
            if (textView == null)
                return null;
            // Only the view's own top-level buffer gets a tagger; any other buffer requested for
            // the view gets null.
            if (textView.TextBuffer != buffer)
                return null;
            // The as cast yields null when T is not a type the tagger implements, and that case is
            // logged.
            ITagger<T> ret = new ReviewMarkerSpansTagger(textView) as ITagger<T>;
            if (ret == null)
                DebugLog.LogMessage("MarkerTaggerProvider.CreateTagger - tagger is null");
            return ret;
        } catch (Exception ex) {
            DebugLog.LogException(ex);
            return null;
        }
    }

    #endregion
}
