using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Our outlining(or tagging) implementation 
/// </summary>
internal sealed partial class OutliningTagger : ITagger<IOutliningRegionTag>, IDisposable
{
  #region Fields 
  /// <summary>
  /// One tagger per buffer; the buffer's property bag keeps the shared region list, so every tagger
  /// for the same buffer sees the same collapsers.
  /// </summary>
  private ITextBuffer textBuffer = null;
  private List<CollapsibleRegion> collapsers = null;
  #endregion Fields 

  #region Constructors 

  /// <summary>
  /// Initializes a new instance of the OutliningTagger class.
  /// </summary>
  /// <param name="textBuffer">The source buffer.</param>
  public OutliningTagger(ITextBuffer textBuffer)
  {
    this.textBuffer = textBuffer;
    // The region list lives under its own key, so it outlives this instance and is shared with any
    // tagger created later for this buffer.
    this.collapsers = textBuffer.Properties.GetOrCreateSingletonProperty(
          "CS14CollapserData",
          () => new List<CollapsibleRegion>());

    // Registers this instance under the buffer's key; if a tagger is already registered there, the
    // first one stays and this call leaves it in place.
    textBuffer.Properties.GetOrCreateSingletonProperty(
              "CS14Collapser",
              () => { return this; });

  }

  #endregion Constructors 

  #region Events 

  /// <summary>
  /// Occurs when tags are changed.
  /// </summary>
  public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

  #endregion Events 

  #region Methods 

  /// <summary>
  /// Raises the TagsChanged event for the given span.
  /// </summary>
  /// <param name="span">The span.</param>
  public void RaiseTagsChanged(SnapshotSpan span)
  {
    // Copying the delegate first keeps a handler removed between the check and the call from
    // causing a null call.
    EventHandler<SnapshotSpanEventArgs> h = this.TagsChanged;
    if (h != null)
    {
      h(this, new SnapshotSpanEventArgs(span));
    }


  }

  #region ITagger<IOutliningRegionTag> Members

  #endregion

  #region IDisposable Members

  /// <summary>
  /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
  /// </summary>
  public void Dispose()
  {
  }

  #endregion

  #endregion Methods 
}
