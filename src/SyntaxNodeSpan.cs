/*
 * Records a syntax node's span and its text at construction. Until Track is called, or whenever
 * the owner's context provider is Static, every span query returns that original span. After
 * Track, spans are mapped through an edge-inclusive tracking span onto the requested snapshot. The
 * last snapshot and its span are cached, so repeated queries on one snapshot map only once.
 */
#region Using Directives

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using Microsoft.VisualStudio.Text;

#endregion

/// <summary>
///   A syntax node's span, optionally tracked across text snapshots.
/// </summary>
internal sealed class SyntaxNodeSpan
{
  #region Fields.

  private EditorDocumentBase _owner;
  private CodeModelElement _settings;
  private string _text;
  private ITrackingSpan _trackingSpan;
  private Span _originalSpan;
  /// <summary>
  /// One-entry cache, compared by snapshot reference.
  /// </summary>
  private ITextSnapshot _cachedSnapshot;
  private Span _cachedSpan;

  #endregion

  #region Construction.

  public SyntaxNodeSpan(SyntaxNode node, CodeModelElement settings, EditorDocumentBase owner)
  {
    this._trackingSpan = null;
    this._originalSpan = SpanExtensions.ToSpan(node.Span);
    this.SetSettings(settings);
    this.SetOwner(owner);
    // The text is copied once here and does not follow later edits; SHA1 only selects the checksum
    // algorithm of the SourceText.
    this.Text = node.GetText(null, SourceHashAlgorithm.Sha1).ToString();
  }

  #endregion

  #region Accessors.

  public EditorDocumentBase GetOwner()
  {
    return this._owner;
  }

  private void SetOwner(EditorDocumentBase value)
  {
    this._owner = value;
  }

  public CodeModelElement GetSettings()
  {
    return this._settings;
  }

  private void SetSettings(CodeModelElement value)
  {
    this._settings = value;
  }

  public string Text
  {
    get { return this._text; }
    private set { this._text = value; }
  }

  #endregion

  #region Methods.

  public Span GetCurrentSpan()
  {
    if (this.GetOwner().GetContextProvider() == ContextMode.Static)
    {
      return this._originalSpan;
    }

    if (this._trackingSpan == null)
    {
      return this._originalSpan;
    }

    // Maps onto the newest snapshot of the buffer the tracking span belongs to.
    return this.GetSpanForSnapshot(this._trackingSpan.TextBuffer.CurrentSnapshot);
  }

  public Span GetSpanForSnapshot(ITextSnapshot snapshot)
  {
    if (this.GetOwner().GetContextProvider() == ContextMode.Static)
    {
      return this._originalSpan;
    }

    if (this._trackingSpan == null)
    {
      return this._originalSpan;
    }

    // For example, two calls with the same snapshot map once and reuse the span; a call with a
    // newer snapshot replaces both cached values.
    if (this._cachedSnapshot != snapshot)
    {
      this._cachedSpan = this._trackingSpan.GetSpan(snapshot);
      this._cachedSnapshot = snapshot;
    }

    return this._cachedSpan;
  }

  public void Track(ITextSnapshot snapshot)
  {
    // Edge-inclusive tracking makes text inserted at either end of the span become part of it.
    this._trackingSpan = snapshot.CreateTrackingSpan(this._originalSpan, SpanTrackingMode.EdgeInclusive);
  }

  #endregion
}
