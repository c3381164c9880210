/*
 * Exports a view tagger provider for code buffers that asks TaggerFactory for a region-definition
 * ClassificationTag tagger, and exports the CS14RegionDefClassification classification type. It
 * also defines the level-7 ProFind marker tag.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

[Export(typeof(IViewTaggerProvider))]
[ContentType("code")]
[TagType(typeof(ClassificationTag))]
internal sealed class RegionTaggerProvider : IViewTaggerProvider
{
  [Import]
  private Microsoft.VisualStudio.Text.Classification.IClassificationTypeRegistryService _iclas;

  /// <summary>
  /// As an MEF export, these attributes register the classification type name; the field itself
  /// stays null.
  /// </summary>
  [Name("CS14RegionDefClassification")]
  [Export(typeof(Microsoft.VisualStudio.Text.Classification.ClassificationTypeDefinition))]
  internal static Microsoft.VisualStudio.Text.Classification.ClassificationTypeDefinition regionClassificationType = null;

  private TaggerFactory _tagIt =
    new TaggerFactory();

  /// <summary>
  /// Create a tagger for a provided view and buffer.
  /// </summary>
  public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
  {
    try
    {
      return _tagIt.CreateTaggerForView<T>(
        textView, buffer, _iclas, TaggerKind.RegionDefinition);
    }
    catch (Exception ex)
    {
      // On failure null is returned, so this view gets no region tagger.
      DebugLog.LogException(ex);
      return null;
    }
  }
}

/// <summary>
/// Level 7 yields the marker type name CS14ProFind7 through ProFindMarkerTag.
/// </summary>
internal sealed class ProFindLevel7Tag : ProFindMarkerTag
{
  public ProFindLevel7Tag() :
    base(7)
  {
  }
}
