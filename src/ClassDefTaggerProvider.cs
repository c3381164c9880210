using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Provides the class definition classification tagger
/// </summary>
[TagType(typeof(ClassificationTag))]
[Export(typeof(IViewTaggerProvider))]
[ContentType("code")]
internal sealed class ClassDefTaggerProvider : IViewTaggerProvider
{
  #region Fields

  [Import]
  private IClassificationTypeRegistryService classificationRegistry;

  /// <summary>
  /// The class definition classification type.
  /// </summary>
  [Export(typeof(ClassificationTypeDefinition))]
  [Name("CS14ClassDefClassification")]
  internal static ClassificationTypeDefinition ClassDefClassification;

  /// <summary>
  /// One factory per provider instance, shared by every view this provider serves.
  /// </summary>
  private TaggerFactory taggerFactory = new TaggerFactory();

  #endregion Fields

  #region Methods

  /// <summary>
  /// Creates the tagger.
  /// </summary>
  /// <typeparam name="T">Element parameter</typeparam>
  /// <param name="textView">The text view.</param>
  /// <param name="buffer">The buffer.</param>
  /// <returns>returns the created tagger, or null on failure</returns>
  public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
  {
    // Any failure is logged and null is returned, so the editor just gets no tagger for this view
    // instead of an exception.
    try
    {
      // The same factory serves other tagger kinds; the kind argument picks the class-definition
      // tagger, and the imported registry resolves its classification type.
      return this.taggerFactory.CreateTaggerForView<T>(textView, buffer, this.classificationRegistry, TaggerKind.ClassDefinition);
    }
    catch (Exception ex)
    {
      DebugLog.LogException(ex);
      return null;
    }
  }

  #endregion Methods
}
