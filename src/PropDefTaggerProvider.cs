/*
 * MEF-exported provider of classification taggers for views of "code" content. It hands creation
 * to a TaggerFactory together with the imported classification registry and the PropertyDefinition
 * kind. It also exports the CS14PropDefClassification classification type.
 */
using System;
using System.ComponentModel.Composition;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.CodeAnalysis.CSharp.Syntax;

[Export(typeof(IViewTaggerProvider))]
[ContentType("code")]
[TagType(typeof(ClassificationTag))]
internal sealed class PropDefTaggerProvider : IViewTaggerProvider
{
    [Import]
    private IClassificationTypeRegistryService classificationRegistry;

    /// <summary>
    /// The static field exists only to carry the export attributes; MEF registers the
    /// classification type under this name.
    /// </summary>
    [Export(typeof(ClassificationTypeDefinition))]
    [Name("CS14PropDefClassification")]
    internal static ClassificationTypeDefinition PropDefClassificationType;

    /// <summary>
    /// One factory per provider instance, reused for every view.
    /// </summary>
    TaggerFactory taggerFactory = new TaggerFactory();

    public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
    {
        try
        {
            // Any failure is logged and returns null, so that view gets no tagger from this
            // provider.
            return taggerFactory.CreateTaggerForView<T>(textView, buffer, classificationRegistry, TaggerKind.PropertyDefinition);
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
            return null;
        }
    }
}
