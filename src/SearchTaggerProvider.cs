using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using System;

/// <summary>
/// Provides the tagger that marks instances of the text that is currently
/// selected.
/// </summary>
[TagType(typeof(YellowMarkerTag))]
[Export(typeof(IViewTaggerProvider))]
[ContentType("text")]
internal sealed class SearchTaggerProvider : IViewTaggerProvider
{
    /// <summary>
    /// MEF fills this import when it composes the provider.
    /// </summary>
    [Import]
    private ITextSearchService textSearchService;

    ITagger<T> IViewTaggerProvider.CreateTagger<T>(ITextView textView, ITextBuffer buffer)
    {
        try
        {
            // Provide highlighting only on the top-level buffer
            if (textView == null)
            {
                return null;
            }

            // Only the view's own top-level buffer gets a tagger. Returning null means no
            // highlighting for any other buffer.
            if (textView.TextBuffer != buffer)
            {
                return null;
            }

            // The "as" cast gives null when CodeMarkerTagger is not an ITagger of the requested tag
            // type.
            return new CodeMarkerTagger(textView, textSearchService) as ITagger<T>;
        }
        catch (Exception ex)
        {
            // Failures are logged and not passed on to the editor. The view then gets no tagger.
            DebugLog.LogException(ex);
            return null;
        }
    }
}
