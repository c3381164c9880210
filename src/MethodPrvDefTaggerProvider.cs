/*
 * For code content, creates a classification tagger of the private-method-definition kind for each
 * view and buffer, built by TaggerFactory with the imported classification registry.
 */
using System;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Editor;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;

/// <summary>
/// Provides the private method definition classification tagger.
/// </summary>
[Export(typeof(IViewTaggerProvider))]
[TagType(typeof(ClassificationTag))]
[ContentType("code")]
internal sealed class MethodPrvDefTaggerProvider : IViewTaggerProvider {
    #region Private members
    [Import]
    private IClassificationTypeRegistryService _service;

    /// <summary>
    /// The export attributes register this classification type name; the field's null value plays
    /// no part.
    /// </summary>
    [Export(typeof(ClassificationTypeDefinition))]
    [Name("CS14MethodPrvDefClassification")]
    internal static ClassificationTypeDefinition MethodPrvDefClassification = null;

    private TaggerFactory _factory = new TaggerFactory();
    #endregion

    #region IViewTaggerProvider Members

    public ITagger<T> CreateTagger<T>
        (ITextView textView, ITextBuffer buffer)
        where T : ITag {
        try {
            // On any exception, the error is logged and null is returned, so the buffer gets no
            // tagger from this provider.
            return _factory.CreateTaggerForView<T>(textView, buffer, _service, TaggerKind.MethodPrivateDefinition);
        } catch (Exception e) {
            DebugLog.LogException(e);
            return null;
        }
    }

    #endregion IViewTaggerProvider Members
}
