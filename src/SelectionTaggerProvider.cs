/*
 * Creates a tagger that classifies selected text as selection-foreground in views of any content
 * type. It returns null when the view is null, when the requested buffer is not the view's own
 * text buffer, or while package activation is disabled.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

[TagType(typeof(ClassificationTag))]
[Export(typeof(IViewTaggerProvider))]
[ContentType("any")]
internal sealed class SelectionTaggerProvider : IViewTaggerProvider 
{

    [Import]
    private IClassificationTypeRegistryService classificationRegistry = null;

    public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
    {
        if (textView == null)
            return null;
        if (textView.TextBuffer != buffer)
            return null;
        if (PackageServices.Activation == ActivationState.Disabled)
            return null;
        else
            return new SelectionHighlightTagger(textView as IWpfTextView, this.classificationRegistry.GetClassificationType("selection-foreground")) as ITagger<T>;
    }
}
