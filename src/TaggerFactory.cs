using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

/// <summary>
/// Creates the code-element name taggers for the classification tagger providers.
/// </summary>
internal sealed class TaggerFactory
{
	/// <summary>
	/// A tagger of the given kind for the view's own buffer; other buffers of the view (and tag
	/// types other than ClassificationTag) get null, as the code model follows the view's buffer.
	/// </summary>
	public ITagger<T> CreateTaggerForView<T>(ITextView textView, ITextBuffer buffer, IClassificationTypeRegistryService classificationRegistry, TaggerKind kind) where T : ITag
	{
		if (textView == null || buffer != textView.TextBuffer)
		{
			return null;
		}
		return new ClassificationTagger(textView, classificationRegistry, kind) as ITagger<T>;
	}
}
