/*
 * Gives each text view of "code" content a classification tagger by passing the view, the buffer
 * and the imported registry to one shared TaggerFactory with the Attribute kind. A failure is
 * logged and yields null, which leaves that view without a tagger.
 */
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;

[Export(typeof(IViewTaggerProvider))]
[ContentType("code")]
[TagType(typeof(ClassificationTag))]
internal sealed class ClassificationTaggerProvider : IViewTaggerProvider
{
#pragma warning disable 649
	[Import]
	private IClassificationTypeRegistryService classificationRegistry;
#pragma warning restore 649

	/// <summary>
	/// This name must match the string CodeElementTagger looks up in the registry, or its attribute
	/// classification type will not resolve there.
	/// </summary>
	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CS14AttributeClassification")]
	internal static ClassificationTypeDefinition AttributeClassificationDefinition;

	private TaggerFactory taggerFactory = new TaggerFactory();

	public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
	{
		try
		{
			return this.taggerFactory.CreateTaggerForView<T>(textView, buffer, this.classificationRegistry, TaggerKind.Attribute);
		}
		catch (Exception ex)
		{
			DebugLog.LogException(ex);
			return default(ITagger<T>);
		}
	}
}
