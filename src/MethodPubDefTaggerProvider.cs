/*
 * Exports a MEF view tagger provider for code buffers and registers the
 * CS14MethodPubDefClassification type. Tagger creation is handed to TaggerFactory with the
 * public-method-definition kind, and the provider returns null after logging if creation throws.
 */
using System;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Editor;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text.Classification;

[Export(typeof(IViewTaggerProvider))]
[TagType(typeof(ClassificationTag))]
[ContentType("code")]
internal sealed class MethodPubDefTaggerProvider : IViewTaggerProvider {
    #region Private members
    /// <summary>
    /// MEF injects this registry, which is then passed to the factory so the tagger can look up its
    /// classification types.
    /// </summary>
    [Import]
    private IClassificationTypeRegistryService _service;

    /// <summary>
    /// The field stays null. The export attributes alone register the classification type name with
    /// the editor.
    /// </summary>
    [Export(typeof(ClassificationTypeDefinition))]
    [Name("CS14MethodPubDefClassification")]
    internal static ClassificationTypeDefinition MethodPubDefClassification = null;

    private TaggerFactory _factory = new TaggerFactory();
    #endregion

    #region IViewTaggerProvider Members

    public ITagger<T> CreateTagger<T>
        (ITextView textView, ITextBuffer buffer)
        where T : ITag {
        try {
            return _factory.CreateTaggerForView<T>(textView, buffer, _service, TaggerKind.MethodPublicDefinition);
        } catch (Exception e) {
            DebugLog.LogException(e);
            return null;
        }
    }

    #endregion IViewTaggerProvider Members
}
