/*
 * Exports a classification tagger provider for code buffers that passes every request to a
 * TaggerFactory with the constructor-definition kind and the registry service.
 */
using System;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Editor;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;

/// <summary>
/// Provides the constructor definition classification tagger.
/// </summary>
[Export(typeof(IViewTaggerProvider))]
[TagType(typeof(ClassificationTag))]
[ContentType("code")]
internal sealed class CtrDefTaggerProvider : IViewTaggerProvider {
    #region Private members
    [Import]
    private IClassificationTypeRegistryService _service;

    [Export(typeof(ClassificationTypeDefinition))]
    [Name("CS14CtrDefClassification")]
    internal static ClassificationTypeDefinition CtrDefClassification = null;

    /// <summary>
    /// One factory per provider instance serves every view the provider is asked about.
    /// </summary>
    private TaggerFactory _factory = new TaggerFactory();
    #endregion

    #region IViewTaggerProvider Members

    public ITagger<T> CreateTagger<T>
        (ITextView textView, ITextBuffer buffer)
        where T : ITag {
        try {
            return _factory.CreateTaggerForView<T>(textView, buffer, _service, TaggerKind.ConstructorDefinition);
        } catch (Exception e) {
            // The exception is only logged, and null leaves the view without this tagger instead
            // of breaking it.
            DebugLog.LogException(e);
            return null;
        }
    }

    #endregion IViewTaggerProvider Members
}
