/*
 * Supplies two kinds of tags for comments in a text view: classification tags that restyle comment
 * text, and intra-text adornments that hide marker characters and draw separator lines. Both
 * taggers read comment spans from a classification tag aggregator and keep only those whose type
 * name is in _classifierNames. They share _cachedTags, which CreateTagSpan fills one span at a
 * time. The constructor picks the comment tokens, builds the inline markdown regexes, looks up the
 * classification types and loads the options; if any type is missing, both taggers yield nothing.
 * Option changes clear the cache and retag the whole buffer, while caret moves retag the two lines
 * involved.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.XComments;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;

internal sealed partial class CommentHighlighter : ITagger<ClassificationTag>, ITagger<IntraTextAdornmentTag>, IDisposable
{
	#region ctor()

	public CommentHighlighter(
		ITextView view,
		ITextBuffer sourceBuffer,
		IClassificationTypeRegistryService registry,
		IBufferTagAggregatorFactoryService aggregateTag,
		CommentStyle commentKind)
	{
		this._cachedTags = new Dictionary<SnapshotSpan, SearchSession>();
		this._registry = registry;
		// Aggregates the buffer's classification tags, mapped by content type, so spans already
		// classified as comments can be found.
		this._aggregator = aggregateTag.CreateTagAggregator<IClassificationTag>( sourceBuffer, TagAggregatorOptions.MapByContentType );
		this._view = view;

		this._commentStartToken = string.Empty;
		this._commentEndToken = string.Empty;

		this._commentKind = commentKind;

		switch( commentKind )
		{
			case CommentStyle.Single_Quote:
				this._commentStartToken = "'";
				break;
			case CommentStyle.Double_Slash:
				this._commentStartToken = "//";
				break;
			case CommentStyle.Xml:
				this._commentStartToken = "<!--";
				// The XML end token includes "\r\n"; CreateTagSpan subtracts its length only when
				// the comment text ends with that whole string.
				this._commentEndToken = "-->\r\n";
				break;
		}
		_commentStartTokenLen = this._commentStartToken.Length;
		// A style with no token, other than markdown, returns here. No regexes, classification
		// types or options are set, _classifTypesValid stays false and no events are subscribed.
		if( _commentStartTokenLen == 0 && _commentKind != CommentStyle.MarkdownSpecific )
		{
			return;
		}

		// Single-marker emphasis is a '*' not preceded by a word character or another '*', then at
		// least one character that is not '*', taken lazily, then a closing '*' not followed by a
		// word character or '*'. "a *b* c" matches "*b*", while "x*b*" and "**b**" do not.
		this._regexMKEM = new Regex(
			@"((?<mk>[\*]))(?<!(?:\w|\k<mk>)\k<mk>)((?:.(?<!\k<mk>))+?)(\k<mk>)(?!(?:\w|\k<mk>))",
			RegexOptions.Compiled );

		// Strong emphasis uses the same rule with a doubled '*', so "**b**" matches with "b" as
		// the text between.
		this._regexMKStr = new Regex(
			@"((?<mk>[\*]){2})(?<!(?:\w|\k<mk>)\k<mk>{2})((?:.(?<!\k<mk>))+?)(\k<mk>{2})(?!(?:\w|\k<mk>))",
			RegexOptions.Compiled );

		// Strikethrough uses '~' with the single-marker rule.
		this._regexMKDel = new Regex(
			@"((?<mk>~))(?<!(?:\w|\k<mk>)\k<mk>)((?:.(?<!\k<mk>))+?)(\k<mk>)(?!(?:\w|\k<mk>))",
			RegexOptions.Compiled );

		// Underline uses '_' with the single-marker rule.
		this._regexMKUL = new Regex(
			@"((?<mk>[_]))(?<!(?:\w|\k<mk>)\k<mk>)((?:.(?<!\k<mk>))+?)(\k<mk>)(?!(?:\w|\k<mk>))",
			RegexOptions.Compiled );

		// The registry returns null for a name it does not know. An exception is logged, and the
		// types not yet fetched stay null.
		try
		{
			_regCommentImportant = _registry.GetClassificationType( "CodeSMART.CommentImportantClassifType" );
			_regCommentImportantXL = _registry.GetClassificationType( "CodeSMART.CommentImportantXLClassifType" );
			_regCommentImportantXXL = _registry.GetClassificationType( "CodeSMART.CommentImportantXXLClassifType" );
			_regCommentXL = _registry.GetClassificationType( "CodeSMART.CommentXLClassifType" );
			_regCommentXXL = _registry.GetClassificationType( "CodeSMART.CommentXXLClassifType" );
			_regCommentXS = _registry.GetClassificationType( "CodeSMART.CommentXSClassifType" );
			_regCommentXXS = _registry.GetClassificationType( "CodeSMART.CommentXXSClassifType" );
			_regCommentRemoved = _registry.GetClassificationType( "CodeSMART.CommentRemovedClassifType" );
			_regCommentQuestion = _registry.GetClassificationType( "CodeSMART.CommentQuestionClassifType" );
			_regCommentQuestionXL = _registry.GetClassificationType( "CodeSMART.CommentQuestionXLClassifType" );
			_regCommentQuestionXXL = _registry.GetClassificationType( "CodeSMART.CommentQuestionXXLClassifType" );
			_regCommentToDo = _registry.GetClassificationType( "CodeSMART.CommentTodoClassifType" );
			_regCommentHack = _registry.GetClassificationType( "CodeSMART.CommentHackClassifType" );
			_regCommentUNDONE = _registry.GetClassificationType( "CodeSMART.CommentUndoneClassifType" );
			_regMDHeader1 = _registry.GetClassificationType( "CodeSMART.MarkdownH1ClassifType" );
			_regMDHeader2 = _registry.GetClassificationType( "CodeSMART.MarkdownH2ClassifType" );
			_regMDHeader3 = _registry.GetClassificationType( "CodeSMART.MarkdownH3ClassifType" );
			_regMDHeader4 = _registry.GetClassificationType( "CodeSMART.MarkdownH4ClassifType" );
			_regMDHeader5 = _registry.GetClassificationType( "CodeSMART.MarkdownH5ClassifType" );
			_regMDHeader6 = _registry.GetClassificationType( "CodeSMART.MarkdownH6ClassifType" );
			// Keyed by the number of '#' characters, as counted in CreateTagSpan.
			this._regMDHeaders = new Dictionary<int, IClassificationType>
			{
				{ 1, _regMDHeader1 },
				{ 2, _regMDHeader2 },
				{ 3, _regMDHeader3 },
				{ 4, _regMDHeader4 },
				{ 5, _regMDHeader5 },
				{ 6, _regMDHeader6 }
			};
			_regMDEmphasis = _registry.GetClassificationType( "CodeSMART.MarkdownEmphasisClassifType" );
			_regMDStrongEmphasis = _registry.GetClassificationType( "CodeSMART.MarkdownStrongEmphasisClassifType" );
			_regMDStrikethrough = _registry.GetClassificationType( "CodeSMART.MarkdownStrikethroughClassifType" );
			_regMDUnderline = _registry.GetClassificationType( "CodeSMART.MarkdownUnderlineClassifType" );
		}
		catch( Exception exc )
		{
			DebugLog.LogException( "Exception while getting classification type", exc );
		}

		// Every type must be found. Otherwise an error is logged and both GetTags methods return
		// at once.
		this._classifTypesValid =
			_regCommentImportant != null && _regCommentImportantXL != null && _regCommentImportantXXL != null
			&& _regCommentXL != null && _regCommentXXL != null && _regCommentXS != null && _regCommentXXS != null
			&& _regCommentQuestion != null && _regCommentQuestionXL != null && _regCommentQuestionXXL != null
			&& _regCommentToDo != null && _regCommentHack != null && _regCommentUNDONE != null && _regCommentRemoved != null
			&& _regMDHeader1 != null && _regMDHeader2 != null && _regMDHeader3 != null && _regMDHeader4 != null && _regMDHeader5 != null && _regMDHeader6 != null
			&& _regMDEmphasis != null && _regMDStrongEmphasis != null && _regMDStrikethrough != null && _regMDUnderline != null;

		if( !this._classifTypesValid )
		{
			DebugLog.LogMessageAt( LogLevel.Error, "XC: !_classifTypesValid" );
		}

		// Options are loaded before the handlers are attached, so _opts is set for any tagging
		// that follows.
		ReScanNow();
		PackageServices.GetPackage().CsOptionsChanged += new EventHandler( this.CsOptionsChanged );
		this._view.Caret.PositionChanged += new System.EventHandler<CaretPositionChangedEventArgs>( CaretPositionChanged );
	}

	#endregion

	#region Member variables

	/// <summary>
	/// Maps each comment span to its session, or to null for spans with nothing to draw.
	/// SnapshotSpan keys compare both snapshot and range, so entries from older snapshots never
	/// match; the adornment tagger also empties the map when the snapshot changes.
	/// </summary>
	private readonly Dictionary<SnapshotSpan, SearchSession> _cachedTags;

	/// <summary>
	/// Classification names that count as comments; both taggers skip aggregated tags of any other
	/// type.
	/// </summary>
	private readonly HashSet<string> _classifierNames = new HashSet<string>
	{
		"comment",
		"XML Doc Comment",
		"XAML Comment",
		"HTML Comment",
		"XML Comment",
	};

	private IClassificationTypeRegistryService _registry;
	private ITagAggregator<IClassificationTag> _aggregator;

	private readonly string _commentStartToken;
	private readonly string _commentEndToken;
	private readonly CommentStyle _commentKind;
	private readonly ITextView _view;
	private readonly bool _classifTypesValid;
	/// <summary>
	/// The snapshot the cache was last cleared for; only the adornment tagger tracks it.
	/// </summary>
	private ITextSnapshot _curSnapshot;
	/// <summary>
	/// Marker switches read by CreateTagSpan; ReScanNow replaces them as a whole.
	/// </summary>
	private CommentSettings _opts;
	private int _commentStartTokenLen;
	/// <summary>
	/// Empty, so TrimStart strips white space.
	/// </summary>
	private static readonly char[] TrimStartCharArr = new char[0];
	private IClassificationType _regCommentImportant;
	private IClassificationType _regCommentImportantXL;
	private IClassificationType _regCommentImportantXXL;
	private IClassificationType _regCommentXL;
	private IClassificationType _regCommentXXL;
	private IClassificationType _regCommentXS;
	private IClassificationType _regCommentXXS;
	private IClassificationType _regCommentRemoved;
	private IClassificationType _regCommentQuestion;
	private IClassificationType _regCommentQuestionXL;
	private IClassificationType _regCommentQuestionXXL;
	private IClassificationType _regCommentToDo;
	private IClassificationType _regCommentHack;
	private IClassificationType _regCommentUNDONE;
	private IClassificationType _regMDHeader1;
	private IClassificationType _regMDHeader2;
	private IClassificationType _regMDHeader3;
	private IClassificationType _regMDHeader4;
	private IClassificationType _regMDHeader5;
	private IClassificationType _regMDHeader6;
	private Dictionary<int, IClassificationType> _regMDHeaders;
	private IClassificationType _regMDEmphasis;
	private IClassificationType _regMDStrongEmphasis;
	private IClassificationType _regMDStrikethrough;
	private IClassificationType _regMDUnderline;
	private Regex _regexMKEM;
	private Regex _regexMKStr;
	private Regex _regexMKDel;
	private Regex _regexMKUL;

	#endregion

	#region Event Handlers

	/// <summary>
	/// Clears the cache first so that sessions built under the old options are not reused, then
	/// reloads the options and asks for the whole current snapshot to be retagged.
	/// </summary>
	private void CsOptionsChanged( object sender, EventArgs e )
	{
		this._cachedTags.Clear();
		ReScanNow();
		ITextSnapshot curSnapshot = this._view.TextBuffer.CurrentSnapshot;
		this.RaiseTagsChanged( new SnapshotSpan( curSnapshot, 0, curSnapshot.Length ) );
	}

	/// <summary>
	/// When the caret moves to another line, both lines are retagged. The adornment tagger hides
	/// markers only on lines without the caret, so the line the caret left hides its markers again
	/// and the line it entered shows them. If a position's line cannot be found, it stays null and
	/// nothing is raised.
	/// </summary>
	private void CaretPositionChanged( object sender, CaretPositionChangedEventArgs e )
	{
		ITextSnapshotLine oldLine = null;
		ITextSnapshotLine newLine = null;
		try
		{
			oldLine = e.OldPosition.BufferPosition.GetContainingLine();
		}
		catch
		{
		}
		try
		{
			newLine = e.NewPosition.BufferPosition.GetContainingLine();
		}
		catch
		{
		}

		if( oldLine != null && newLine != null )
		{
			SnapshotSpan oldSpan = oldLine.ExtentIncludingLineBreak;
			SnapshotSpan newSpan = newLine.ExtentIncludingLineBreak;

			if( oldSpan.Span != newSpan.Span )
			{
				RaiseTagsChanged( oldSpan );
				RaiseTagsChanged( newSpan );
			}
		}
	}

	#endregion

	#region Retag

	/// <summary>
	/// Copies the current settings into a new CommentSettings. CreateTagSpan sees setting changes
	/// only after this runs, while the hide-marker and hide-token settings are read directly at
	/// tagging time.
	/// </summary>
	private void ReScanNow()
	{
		this._opts = new CommentSettings
		{
			Option01 = Settings.Default.XC_Important,
			Option02 = Settings.Default.XC_Question,
			Option03 = Settings.Default.XC_Removed,
			Option04 = Settings.Default.XC_XL,
			Option05 = Settings.Default.XC_XXL,
			Option06 = Settings.Default.XC_XS,
			Option07 = Settings.Default.XC_XXS,
			Option08 = Settings.Default.XC_ToDo,
			Option09 = Settings.Default.XC_Hack,
			Option10 = Settings.Default.XC_Undone,

			Option11 = Settings.Default.XC_MkHeader,
			Option12 = Settings.Default.XC_MkItalic,
			Option13 = Settings.Default.XC_MkBold,
			Option14 = Settings.Default.XC_MkRemoved,
			Option15 = Settings.Default.XC_MkUnderline,

			Option16 = Settings.Default.XC_HorzLine1,
			Option17 = Settings.Default.XC_HorzLine2,
			Option18 = Settings.Default.XC_HorzLine3,
		};
	}

	#endregion

	#region ITagger implementation

	/// <summary>
	/// Yields classification tags: for each comment span, first the styled text after a marker,
	/// then the text of each inline markdown item. A session is created the first time its span is
	/// seen and reused from the cache after that. An expired activation state yields nothing.
	/// </summary>
	IEnumerable<ITagSpan<ClassificationTag>> ITagger<ClassificationTag>.GetTags( NormalizedSnapshotSpanCollection nssc )
	{
		if( nssc == null || nssc.Count == 0 || !this._classifTypesValid )
		{
			yield break;
		}

		if( PackageServices.Activation == ActivationState.Expired )
		{
			yield break;
		}

		foreach( IMappingTagSpan<IClassificationTag> mappingTagSpan in _aggregator.GetTags( nssc ) )
		{
			if( !this._classifierNames.Contains( mappingTagSpan.Tag.ClassificationType.Classification ) )
			{
				continue;
			}
			// Spans are mapped onto the view's current snapshot, which is also the snapshot the
			// cache keys carry.
			foreach( var curSpan in mappingTagSpan.Span.GetSpans( _view.TextSnapshot ) )
			{
				SearchSession lineTagger = null;
				if( !_cachedTags.TryGetValue( curSpan, out lineTagger ) )
				{
					lineTagger = CreateTagSpan( curSpan );
				}
				if( lineTagger == null )
				{
					continue;
				}
				if( lineTagger.GetSource() != null )
				{
					IClassificationType sourceType = lineTagger.GetSource().GetClassification();
					if( sourceType != null )
					{
						yield return new TagSpan<ClassificationTag>( lineTagger.GetSource().GetSpan(), new ClassificationTag( sourceType ) );
					}
				}
				foreach( var curItem in lineTagger.GetItems() )
				{
					IClassificationType itemType = curItem.GetClassification();
					if( itemType != null )
					{
						yield return new TagSpan<ClassificationTag>( curItem.GetSpan(), new ClassificationTag( itemType ) );
					}
				}
			}
		}
	}

	/// <summary>
	/// Yields adornments that cover marker text with an empty UIElement, which hides it, and that
	/// draw separator lines. Nothing is hidden on the line holding the selection anchor, so that
	/// line shows its raw text while it is being edited.
	/// </summary>
	IEnumerable<ITagSpan<IntraTextAdornmentTag>> ITagger<IntraTextAdornmentTag>.GetTags( NormalizedSnapshotSpanCollection spans )
	{
		if( spans == null || spans.Count == 0 || !this._classifTypesValid )
		{
			yield break;
		}

		if( PackageServices.Activation == ActivationState.Expired )
		{
			yield break;
		}

		// A new snapshot empties the cache, so the cache holds only spans of the snapshot being
		// tagged.
		if( _curSnapshot != spans[0].Snapshot )
		{
			_curSnapshot = spans[0].Snapshot;
			_cachedTags.Clear();
		}

		// The selection anchor stands in for the caret position in the line checks below.
		int caretStart = _view.Selection.AnchorPoint.Position.Position;

		foreach( IMappingTagSpan<IClassificationTag> mappingTagSpan in _aggregator.GetTags( spans ) )
		{
			if( !this._classifierNames.Contains( mappingTagSpan.Tag.ClassificationType.Classification ) )
			{
				continue;
			}
			foreach( var curSpan in mappingTagSpan.Span.GetSpans( _view.TextSnapshot ) )
			{
				SearchSession lineTagger = null;
				if( !_cachedTags.TryGetValue( curSpan, out lineTagger ) )
				{
					lineTagger = CreateTagSpan( curSpan );
				}
				if( lineTagger == null )
				{
					continue;
				}
				if( Settings.Default.XC_HideMarkers )
				{
					if( lineTagger.GetSource() != null )
					{
						var markerSpan = lineTagger.GetSource().GetLineSpan();

						// Keyword lines carry an empty marker span and are skipped, so their text
						// is never hidden.
						if( !markerSpan.IsEmpty )
						{
							var exIL = lineTagger.GetSource().GetLine().ExtentIncludingLineBreak; // We won't hide the marker if the caret is on this line
							if( !exIL.Contains( caretStart ) )
							{
								yield return new TagSpan<IntraTextAdornmentTag>( lineTagger.GetSource().GetLineSpan(), new IntraTextAdornmentTag( new UIElement(), null ) );
							}
						}
					}
					foreach( var curItem in lineTagger.GetItems() )
					{
						var exIL1 = curItem.GetLine().ExtentIncludingLineBreak; // We won't hide the marker if the caret is on this line
						if( !exIL1.Contains( caretStart ) )
						{
							// Each markdown item yields two hiding adornments, one for each of its
							// two marker spans.
							yield return new TagSpan<IntraTextAdornmentTag>( curItem.GetSourceSpan(), new IntraTextAdornmentTag( new UIElement(), null ) );
							yield return new TagSpan<IntraTextAdornmentTag>( curItem.GetLineSpan(), new IntraTextAdornmentTag( new UIElement(), null ) );
						}
					}
				}

				if( lineTagger.GetSelection() != null )
				{
					var exIL2 = lineTagger.GetSelection().GetLine().ExtentIncludingLineBreak; // We won't hide the separator if the caret is on this line
					if( !exIL2.Contains( caretStart ) )
					{
						yield return new TagSpan<IntraTextAdornmentTag>( lineTagger.GetSelection().GetSpan2(), new IntraTextAdornmentTag( new UIElement(), null ) );

						// The line visual is built only while the view is laying out. It is
						// measured with unbounded size so that it has a desired size before the
						// editor places it.
						if( _view.InLayout )
						{
							UIElement lineView = new LineView( lineTagger.GetSelection().GetKindInfo(), lineTagger.GetSelection().GetScopeInfo(), _view );
							lineView.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
							SnapshotSpan separatorSpan = lineTagger.GetSelection().GetSpan2();
							// The line visual is placed on an empty span right after the
							// separator text.
							yield return new TagSpan<IntraTextAdornmentTag>( new SnapshotSpan( separatorSpan.Snapshot, separatorSpan.End.Position, 0 ), new IntraTextAdornmentTag( lineView, null ) );
						}
					}
				}
			}
		}
	}

	#endregion

	public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

	protected void RaiseTagsChanged( SnapshotSpan span )
	{
		// The handler is copied first so that an unsubscription between the check and the call
		// cannot leave a null delegate.
		var handler = TagsChanged;
		if( handler != null )
		{
			handler.Invoke( this, new SnapshotSpanEventArgs( span ) );
		}
	}

	#region Dispose()

	/// <summary>
	/// The aggregator is disposed and the options and caret handlers are unsubscribed.
	/// </summary>
	public void Dispose()
	{
		// A new delegate for the same method and target compares equal, so -= removes the one
		// added in the constructor; removing a delegate that was never added does nothing.
		PackageServices.GetPackage().CsOptionsChanged -= new EventHandler( this.CsOptionsChanged );
		this._view.Caret.PositionChanged -= new System.EventHandler<CaretPositionChangedEventArgs>( CaretPositionChanged );
		if( _aggregator != null )
		{
			_aggregator.Dispose();
		}
	}

	#endregion
}
