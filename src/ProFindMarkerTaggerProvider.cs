using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Provides the find hit marker tagger for text and projection views.
/// </summary>
[Export(typeof(IViewTaggerProvider))]
[ContentType("projection")]
[ContentType("text")]
[TagType(typeof(TextMarkerTag))]
internal sealed class ProFindMarkerTaggerProvider : IViewTaggerProvider
{
    public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
    {
        try
        {
            if (textView == null)
                return null;
            // Only the view's top buffer gets a tagger, so a view gets one.
            if (textView.TextBuffer != buffer)
                return null;
            ITagger<T> tagger = new ProFindMarkerTagger(textView) as ITagger<T>;
            if (tagger == null)
                DebugLog.LogMessage("ProFindMarkerTaggerProvider.CreateTagger - tagger is null");
            return tagger;
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
            return null;
        }
    }
}
