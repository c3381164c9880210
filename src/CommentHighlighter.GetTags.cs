/*
 * Turns one comment span from the editor into a SearchSession that says how to draw it, and caches
 * the result for that span. CreateTagSpan reads the character right after the comment token to
 * pick a marker style (important, question, size, removed, keyword or markdown header) or a
 * separator line, with the colour taken from ToHeaderLevel. It then cuts the styled range down to
 * the text after the marker. For every non-blank comment, single-line or not,
 * ExpandTagSpanInternal then adds inline markdown items found by the emphasis regexes. Which
 * markers apply depends on the _opts switches that ReScanNow loads, and all spans are built
 * through GetSpannedSpan on the span's own snapshot.
 */
using System;
using System.Text.RegularExpressions;
using SyvoRix.CodeSMART.Features.XComments;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;

internal sealed partial class CommentHighlighter
{
	/// <summary>
	/// Returns null when nothing applies. The result, null included, is stored in _cachedTags under
	/// spanIn, so callers must look the span up first: Dictionary.Add throws on a key that is
	/// already present.
	/// </summary>
	private SearchSession CreateTagSpan( SnapshotSpan spanIn )
	{
		SearchSession lineTagger = null;
		// TrimStart with an empty array strips white space, so commentText starts at the comment
		// token and leftWhitespace counts the stripped characters; for example "    // x" gives
		// leftWhitespace 4.
		string commentText = spanIn.GetText().TrimStart( TrimStartCharArr );
		int commentTextLen = commentText.Length;
		int leftWhitespace = spanIn.GetText().Length - commentTextLen; // leading whitespace before the comment chars

		if( commentText.Trim().Length > 0 ) // a comment
		{
			// Marker detection runs only for spans without a line feed; multi-line comments go
			// straight to the inline markdown scan further down.
			if( commentText.IndexOf( '\n' ) < 0 ) // single line comments
			{
				// For markdown the token is empty, and the fallback below puts the marker at index
				// 0 when no token is found.
				int commentStartTokenIdx = commentText.IndexOf( _commentStartToken );
				if( _commentKind == CommentStyle.MarkdownSpecific && commentStartTokenIdx == -1 )
				{
					commentStartTokenIdx = 0; // if there's no token at all, the whole comment is markdown
				}
				if( commentStartTokenIdx >= 0 )
				{
					int len = 0;
					// Index of the first character after the comment token, where a marker must
					// sit; for example "//!" gives 2 and "<!--!" gives 4.
					int commentTextStartIndex = commentStartTokenIdx + _commentStartTokenLen;

					// len counts the marker characters used so far. testKeyword compares a keyword
					// at that offset, ignoring case, and fails instead of reading past the end.
					// skipSpaces moves len over plain spaces only, not tabs.
					var testKeyword = new Func<string, bool>( ( par1 ) =>
						commentText.Length >= commentTextStartIndex + len + par1.Length
						&& string.Compare( commentText, commentTextStartIndex + len, par1, 0, par1.Length, StringComparison.OrdinalIgnoreCase ) == 0 );
					Action skipSpaces = new Action( () =>
					{
						while( commentTextStartIndex + len < commentText.Length && commentText[commentTextStartIndex + len] == ' ' )
						{
							len++;
						}
					} );

					char curCharAtToken = '\0';
					string xmlCommentEnd = "-->";
					Func<char, HeaderLevel> toHeaderLevel = ToHeaderLevel;
					IClassificationType classificationType = null;
					bool incLenIfCondition = false;
					LineThickness lineThickness = LineThickness.None;
					bool specialCommentChar = false;
					bool isCommentXml = _commentKind == CommentStyle.Xml;
					bool isMarkdownSpecific = _commentKind == CommentStyle.MarkdownSpecific;

					// The indexer throws when the text ends right after the token. The catch
					// leaves '\0', which matches no case below, so no marker applies.
					try
					{
						curCharAtToken = commentText[commentTextStartIndex];
					}
					catch
					{
					}

					switch( curCharAtToken )
					{
						// Each '#' adds one header level: "//### Title" leaves len 3 and looks up
						// level 3. Runs longer than six find no entry in the map, so
						// classificationType stays null.
						case '#':
							if( _opts.Option11 )
							{
								len = 1;

								int headerHierarchy = 1;
								while( commentTextLen > commentTextStartIndex + len && commentText[commentTextStartIndex + len] == '#' )
								{
									len++;
									headerHierarchy++;
								}
								_regMDHeaders.TryGetValue( headerHierarchy, out classificationType );
								specialCommentChar = true;
							}
							break;
						// The marker is one to three characters: "!" is important, "!+" is XL and
						// "!++" is XXL. len is set to the marker length so the styled text starts
						// after it.
						case '!':
							if( _opts.Option01 )
							{
								len = 1;
								char nextChar = '\0';
								// As above, a missing next character stays '\0' and counts as no
								// '+'.
								try
								{
									nextChar = commentText[commentTextStartIndex + len];
								}
								catch
								{
								}
								if( nextChar.Equals( '+' ) )
								{
									len++;
									char nextNextChar = '\0';
									try
									{
										nextNextChar = commentText[commentTextStartIndex + len];
									}
									catch
									{
									}
									if( nextNextChar.Equals( '+' ) )
									{
										len++;
										classificationType = _regCommentImportantXXL;
									}
									else
									{
										classificationType = _regCommentImportantXL;
									}
								}
								else
								{
									classificationType = _regCommentImportant;
								}

								specialCommentChar = true;
							}
							break;
						// Same scheme as '!', using the question classifications.
						case '?':
							if( _opts.Option02 )
							{
								len = 1;
								char nextChar = '\0';
								try
								{
									nextChar = commentText[commentTextStartIndex + len];
								}
								catch
								{
								}
								if( nextChar.Equals( '+' ) )
								{
									len++;
									char nextNextChar = '\0';
									try
									{
										nextNextChar = commentText[commentTextStartIndex + len];
									}
									catch
									{
									}
									if( nextNextChar.Equals( '+' ) )
									{
										len++;
										classificationType = _regCommentQuestionXXL;
									}
									else
									{
										classificationType = _regCommentQuestionXL;
									}
								}
								else
								{
									classificationType = _regCommentQuestion;
								}

								specialCommentChar = true;
							}
							break;
						// "++" means XXL only when Option05 is on. Otherwise a single '+' is read,
						// so with only Option04 on, "++x" becomes XL with len 1 and the second '+'
						// stays in the styled text.
						case '+':
							if( _opts.Option04 || _opts.Option05 )
							{
								len = 1;
								char nextChar = '\0';
								try
								{
									nextChar = commentText[commentTextStartIndex + len];
								}
								catch
								{
								}
								if( nextChar.Equals( '+' ) && _opts.Option05 )
								{
									len++;
									classificationType = _regCommentXXL;
								}
								else if( _opts.Option04 )
								{
									classificationType = _regCommentXL;
								}

								specialCommentChar = true;
							}
							break;
						case '-':
							bool found = false;
							// A separator is exactly three marker characters right after the
							// token, optionally followed by one colour letter. With "//" the
							// trimmed text must be 5 or 6 characters long, as in "//---" or
							// "//---R". XML lines must also end in "-->", which counts toward the
							// length, and markdown lines are just "---" or "---R".
							var minusSep = new string( '-', 3 );
							if( !isCommentXml && !isMarkdownSpecific )
							{
								// separator line?
								if( ( commentTextLen == _commentStartTokenLen + 3 + 1 || commentTextLen == _commentStartTokenLen + 3 ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( minusSep ) )
								{
									found = true;
									if( _opts.Option16 )
									{
										lineThickness = LineThickness.Thin;
										specialCommentChar = true;
									}
								}
							}
							else if( isCommentXml && commentText.EndsWith( xmlCommentEnd ) && ( ( commentTextLen == _commentStartTokenLen + 3 + 1 + xmlCommentEnd.Length || commentTextLen == _commentStartTokenLen + 3 + xmlCommentEnd.Length ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( minusSep ) ) || isMarkdownSpecific && ( commentTextLen == 4 || commentTextLen == 3 ) && commentText.Substring( 0, 3 ).Equals( minusSep ) )
							{
								// separator line
								found = true;
								if( _opts.Option16 )
								{
									lineThickness = LineThickness.Thin;
									// The closing "-->" is cut off so that the colour letter, if
									// any, is last and is read at token length plus 3;
									// "<!-----R-->" becomes "<!-----R".
									commentText = commentText.Substring( 0, commentTextLen - ( isCommentXml ? xmlCommentEnd.Length : 0 ) );
									specialCommentChar = true;
								}
							}

							// When it is not a separator, "-" is XS and "--" is XXS. With Option16
							// on but Option07 off, "--" still takes two characters and sets
							// specialCommentChar, but no classification is chosen.
							if( !found )
							{
								if( _opts.Option06 || _opts.Option07 )
								{
									len = 1;
									char nextChar = '\0';
									try
									{
										nextChar = commentText[commentTextStartIndex + len];
									}
									catch
									{
									}
									if( nextChar.Equals( '-' ) && ( _opts.Option07 || _opts.Option16 ) )
									{
										len++;
										if( _opts.Option07 )
										{
											classificationType = _regCommentXXS;
										}
									}
									else if( _opts.Option06 )
									{
										classificationType = _regCommentXS;
									}
									specialCommentChar = true;
								}
							}
							break;
						// Same separator rules as '-', giving a medium line; '=' has no text-size
						// marker of its own.
						case '=':
							if( _opts.Option17 )
							{
								var equalSep = new string( '=', 3 );
								// separator line?
								if( !isCommentXml && !isMarkdownSpecific )
								{
									if( ( commentTextLen == _commentStartTokenLen + 3 + 1 || commentTextLen == _commentStartTokenLen + 3 ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( equalSep ) )
									{
										lineThickness = LineThickness.Medium;
										specialCommentChar = true;
									}
								}
								else if( isCommentXml && commentText.EndsWith( xmlCommentEnd ) && ( ( commentTextLen == _commentStartTokenLen + 3 + 1 + xmlCommentEnd.Length || commentTextLen == _commentStartTokenLen + 3 + xmlCommentEnd.Length ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( equalSep ) ) || isMarkdownSpecific && ( commentTextLen == 4 || commentTextLen == 3 ) && commentText.Substring( 0, 3 ).Equals( equalSep ) )
								{
									lineThickness = LineThickness.Medium;
									commentText = commentText.Substring( 0, commentTextLen - ( isCommentXml ? xmlCommentEnd.Length : 0 ) );
									specialCommentChar = true;
								}
							}
							break;
						// Same separator rules again, giving a thick line.
						case '*':
							if( _opts.Option18 )
							{
								var asteriskSep = new string( '*', 3 );
								// separator line?
								if( !isCommentXml && !isMarkdownSpecific )
								{
									if( ( commentTextLen == _commentStartTokenLen + 3 + 1 || commentTextLen == _commentStartTokenLen + 3 ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( asteriskSep ) )
									{
										lineThickness = LineThickness.Thick;
										specialCommentChar = true;
									}
								}
								else if( isCommentXml && commentText.EndsWith( xmlCommentEnd ) && ( ( commentTextLen == _commentStartTokenLen + 3 + 1 + xmlCommentEnd.Length || commentTextLen == _commentStartTokenLen + 3 + xmlCommentEnd.Length ) && commentText.Substring( _commentStartTokenLen, 3 ).Equals( asteriskSep ) ) || isMarkdownSpecific && ( commentTextLen == 4 || commentTextLen == 3 ) && commentText.Substring( 0, 3 ).Equals( asteriskSep ) )
								{
									lineThickness = LineThickness.Thick;
									commentText = commentText.Substring( 0, commentTextLen - ( isCommentXml ? xmlCommentEnd.Length : 0 ) );
									specialCommentChar = true;
								}
							}
							break;
						// 'x' counts only when white space follows it, so a word such as "xml" is
						// left alone; len 2 then also takes in that space. '~' marks removed text
						// with or without a space. "//x y" styles "y".
						case 'x':
						case '~':
							if( _opts.Option03 )
							{
								len = 1;
								char nextChar = '\0';
								try
								{
									nextChar = commentText[commentTextStartIndex + len];
								}
								catch
								{
								}
								if( char.IsWhiteSpace( nextChar ) )
								{
									classificationType = _regCommentRemoved;
									len++;
								}
								else if( curCharAtToken == '~' )
								{
									classificationType = _regCommentRemoved;
								}
							}
							break;
						case ' ':
							if( _opts.Option08 || _opts.Option09 || _opts.Option10 )
							{
								skipSpaces.Invoke();
								if( _opts.Option08 && testKeyword.Invoke( "TODO" ) )
								{
									classificationType = _regCommentToDo;
								}
								else if( _opts.Option09 && testKeyword.Invoke( "HACK" ) )
								{
									classificationType = _regCommentHack;
								}
								else if( _opts.Option10 && testKeyword.Invoke( "UNDONE" ) )
								{
									classificationType = _regCommentUNDONE;
								}
								incLenIfCondition = true;
							}
							break;
						case 'T':
						case 't':
							if( _opts.Option08 && testKeyword.Invoke( "TODO" ) )
							{
								len = 0;
								classificationType = _regCommentToDo;
								incLenIfCondition = true;
							}
							break;
						case 'H':
						case 'h':
							if( _opts.Option09 && testKeyword.Invoke( "HACK" ) )
							{
								len = 0;
								classificationType = _regCommentHack;
								incLenIfCondition = true;
							}
							break;
						case 'U':
						case 'u':
							if( _opts.Option10 && testKeyword.Invoke( "UNDONE" ) )
							{
								len = 0;
								classificationType = _regCommentUNDONE;
								incLenIfCondition = true;
							}
							break;
					}
					// Hiding the token is decided separately for separator lines and for marker
					// lines; for marker lines it never applies to XML or markdown comments.
					bool hideCmtStartToken_ = Settings.Default.XC_AlsoHideCommentTokenForSeparatorLines;
					bool _hideCmtStartToken = Settings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines && _commentKind != CommentStyle.Xml && !( _commentKind == CommentStyle.MarkdownSpecific );
					if( classificationType != null )
					{
						// The token is hidden along with the marker only for a marker character,
						// not for keywords.
						bool hideCmtStartToken = _hideCmtStartToken & specialCommentChar;

						var csToke = spanIn.Snapshot;
						int csTokeStart = 0;
						// With the token kept, the marker span covers just the marker: "//!+ x" at
						// position 10 gives start 12, length 2. With the token hidden, it starts
						// at the comment and takes in the token: start 10, length 4. Keyword lines
						// get an empty span at position 0, so no marker text is set apart.
						if( !incLenIfCondition )
						{
							csTokeStart = spanIn.Start.Position + leftWhitespace + ( hideCmtStartToken ? 0 : commentTextStartIndex );
						}
						else
						{
							csTokeStart = 0;
						}
						var markerSpan = GetSpannedSpan( csToke, csTokeStart, incLenIfCondition ? 0 : len + ( hideCmtStartToken ? commentTextStartIndex : 0 ) );
						lineTagger = new SearchSession( new ClassifiedLineSpan( classificationType, markerSpan, spanIn.Start.GetContainingLine() ) );
					}
					else if( lineThickness != LineThickness.None )
					{
						// Separator lines carry no classified source, only a LineItemTag as their
						// selection.
						lineTagger = new SearchSession( null );
						HeaderLevel headerLevel = ThemeHelper.IsDarkTheme() ? HeaderLevel.Level2 : HeaderLevel.Level2;
						bool noLevelChar = false;
						// The colour letter sits right after the three marker characters. When the
						// line has none, the index is out of range, and the line keeps Level2 with
						// noLevelChar set. A letter that ToHeaderLevel does not know gives None,
						// and then no selection is set.
						try
						{
							headerLevel = toHeaderLevel.Invoke( commentText[_commentStartTokenLen + 3] );
						}
						catch
						{
							noLevelChar = true;
						}
						if( headerLevel != HeaderLevel.None )
						{
							// For "//---R" at position 0, a kept token gives start 2, length 4
							// ("---R"), and a hidden token gives start 0, length 6, the whole
							// line. For markdown the start moves back four, and a hidden token
							// adds four to the length.
							int markdownOffset = _commentKind == CommentStyle.MarkdownSpecific ? -4 : 0;
							var separatorSpan = GetSpannedSpan( spanIn.Snapshot, spanIn.Start.Position + markdownOffset + leftWhitespace + ( hideCmtStartToken_ ? 0 : commentTextStartIndex ), 3 + ( noLevelChar ? 0 : 1 ) + ( hideCmtStartToken_ ? commentTextStartIndex - markdownOffset : 0 ) );
							lineTagger.SetSelection( new LineItemTag( separatorSpan, lineThickness, headerLevel, spanIn.Start.GetContainingLine() ) );
						}
					}

					// Only marker lines have a source; here it gets the span of the styled text.
					if( lineTagger != null && lineTagger.GetSource() != null )
					{
						int curStart = 0;
						int curLen = 0;
						try
						{
							curStart = spanIn.Start.Position + leftWhitespace + commentTextStartIndex + len;
							// The styled text runs from just after the marker to the end of the
							// span, leading white space left out. Example: "//! hi" with len 1
							// gives start 3 and length 3.
							curLen = spanIn.Length - leftWhitespace - commentTextStartIndex - len;
						}
						catch( Exception exc )
						{
							DebugLog.LogException( "Exception while getting span start/len", exc );
						}
						try
						{
							// The end token, "-->\r\n" for XML, is left out of the styled text
							// when the comment ends with it.
							if( _commentEndToken != null && _commentEndToken.Length > 0 && commentText.EndsWith( _commentEndToken ) )
							{
								curLen -= _commentEndToken.Length;
							}
						}
						catch
						{
						}
						skipSpaces.Invoke();
						// A marker with nothing after it, such as a lone "//!", gives length 0 and
						// drops the whole session; the inline markdown scan below may still start
						// a new one.
						if( curLen > 0 )
						{
							lineTagger.GetSource().SetSpan( GetSpannedSpan( spanIn.Snapshot, curStart, curLen ) );
						}
						else
						{
							lineTagger = null;
						}
					}
				}
			}
			// Inline markdown is scanned for every non-blank comment, multi-line ones too. Items
			// are appended to any session already built, or to a new one. The marker length is 1
			// for *, ~ and _, and 2 for **.
			if( _opts.Option12 )
			{
				ExpandTagSpanInternal( _regexMKEM, _regMDEmphasis, 1, spanIn, ref lineTagger );
			}
			if( _opts.Option13 )
			{
				ExpandTagSpanInternal( _regexMKStr, _regMDStrongEmphasis, 2, spanIn, ref lineTagger );
			}
			if( _opts.Option14 )
			{
				ExpandTagSpanInternal( _regexMKDel, _regMDStrikethrough, 1, spanIn, ref lineTagger );
			}
			if( _opts.Option15 )
			{
				ExpandTagSpanInternal( _regexMKUL, _regMDUnderline, 1, spanIn, ref lineTagger );
			}
		}
		this._cachedTags.Add( spanIn, lineTagger );
		return lineTagger;
	}

	/// <summary>
	/// Adds one LineClassification per regex match, made of the opening and closing marker spans,
	/// each markerLength long, and the text between them. For "**bold**" at offset 10 with
	/// markerLength 2, the markers are [10,12) and [16,18) and the text is [12,16). If lineTagger
	/// is null, a session without a source is created on the first match.
	/// </summary>
	private void ExpandTagSpanInternal( Regex regex, IClassificationType type, int markerLength, SnapshotSpan spanIn, ref SearchSession lineTagger )
	{
		string textInSpan = spanIn.GetText();
		var snapshotInSpan = spanIn.Snapshot;
		int originalStart = spanIn.Start.Position;

		foreach( Match m in regex.Matches( textInSpan ) )
		{
			var curFormatOpen = GetSpannedSpan( snapshotInSpan, originalStart + m.Index, markerLength );
			var curFormatClose = GetSpannedSpan( snapshotInSpan, originalStart + m.Index + m.Length - markerLength, markerLength );
			var curMDItem = new LineClassification( type, curFormatOpen, curFormatClose, curFormatOpen.Start.GetContainingLine() );
			curMDItem.SetSpan( GetSpannedSpan( snapshotInSpan, originalStart + m.Index + markerLength, m.Length - 2 * markerLength ) );
			if( lineTagger == null )
			{
				lineTagger = new SearchSession( null );
			}
			lineTagger.GetItems().Add( curMDItem );
		}
	}

	/// <summary>
	/// Maps the letter after a separator's three marker characters to the line's colour, case
	/// insensitive; white space means the plain line. Any other character gives None, and no line
	/// is drawn. Example: "//---R" is a thin red line, "//***K" a thick black one.
	/// </summary>
	private static HeaderLevel ToHeaderLevel( char levelChar )
	{
		if( char.IsWhiteSpace( levelChar ) )
		{
			return HeaderLevel.Level2;
		}
		switch( char.ToUpperInvariant( levelChar ) )
		{
			case 'R':
				return HeaderLevel.Red;
			case 'G':
				return HeaderLevel.Green;
			case 'A':
				return HeaderLevel.Gray;
			case 'B':
				return HeaderLevel.Blue;
			case 'C':
				return HeaderLevel.Cyan;
			case 'M':
				return HeaderLevel.Magenta;
			case 'Y':
				return HeaderLevel.Yellow;
			case 'K':
				return HeaderLevel.Black;
			case 'W':
				return HeaderLevel.White;
			default:
				return HeaderLevel.None;
		}
	}

	/// <summary>
	/// Span and SnapshotSpan throw on a negative length or a range past the end of the snapshot, so
	/// every start and length computed above must fall inside the snapshot.
	/// </summary>
	private SnapshotSpan GetSpannedSpan( ITextSnapshot snapshotInSpan, int start, int len )
	{
		return new SnapshotSpan( snapshotInSpan, new Span( start, len ) );
	}
}
