/*
 * Exports a view tagger provider for code, XML and markdown buffers that gives each text view one
 * shared highlighter, used for both classification tags and intra-text adornment tags, and also
 * exports the named classification types it needs. The first CreateTagger call for a view builds
 * the highlighter from the classification registry, the tag aggregator factory and a comment style
 * picked from the buffer's content type. It then stores the highlighter in the view's properties
 * and disposes it when the view closes. Later calls for either tag type get back that same
 * instance.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;

/// <summary>
/// Creates the rich-comment tagger of a view: one CommentHighlighter per view serves both the
/// classification tags (styled comment text) and the intra-text adornments (hidden markers and
/// separator lines). The comment style follows the buffer's content type.
/// </summary>
[Export(typeof(IViewTaggerProvider))]
[ContentType("code")]
[ContentType("XML")]
[ContentType("markdown")]
[TagType(typeof(ClassificationTag))]
[TagType(typeof(IntraTextAdornmentTag))]
internal sealed class CommentHighlighterProvider : IViewTaggerProvider
{
	/// <summary>
	/// Filled in by MEF composition; the null initializer only silences the unassigned-field
	/// warning. It is handed to every highlighter this provider creates.
	/// </summary>
	[Import]
	private IClassificationTypeRegistryService classificationRegistry = null;

	/// <summary>
	/// Also set by MEF; each new highlighter gets it along with the registry.
	/// </summary>
	[Import]
	private IBufferTagAggregatorFactoryService aggregatorFactory = null;

	#region Classification types looked up by CommentHighlighter

	/// <summary>
	/// In the usual editor pattern the exported field keeps its null value. The Name string is what
	/// matters, and any lookup or format definition must use exactly the same text.
	/// </summary>
	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentImportantClassifType")]
	internal static ClassificationTypeDefinition CommentImportantClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentImportantXLClassifType")]
	internal static ClassificationTypeDefinition CommentImportantXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentImportantXXLClassifType")]
	internal static ClassificationTypeDefinition CommentImportantXXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentXLClassifType")]
	internal static ClassificationTypeDefinition CommentXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentXXLClassifType")]
	internal static ClassificationTypeDefinition CommentXXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentXSClassifType")]
	internal static ClassificationTypeDefinition CommentXSClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentXXSClassifType")]
	internal static ClassificationTypeDefinition CommentXXSClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentRemovedClassifType")]
	internal static ClassificationTypeDefinition CommentRemovedClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentQuestionClassifType")]
	internal static ClassificationTypeDefinition CommentQuestionClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentQuestionXLClassifType")]
	internal static ClassificationTypeDefinition CommentQuestionXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentQuestionXXLClassifType")]
	internal static ClassificationTypeDefinition CommentQuestionXXLClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentTodoClassifType")]
	internal static ClassificationTypeDefinition CommentTodoClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentHackClassifType")]
	internal static ClassificationTypeDefinition CommentHackClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.CommentUndoneClassifType")]
	internal static ClassificationTypeDefinition CommentUndoneClassifType = null;

	/// <summary>
	/// The six markdown heading levels each get their own type, so each level can have its own
	/// format.
	/// </summary>
	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH1ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH1ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH2ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH2ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH3ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH3ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH4ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH4ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH5ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH5ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownH6ClassifType")]
	internal static ClassificationTypeDefinition MarkdownH6ClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownEmphasisClassifType")]
	internal static ClassificationTypeDefinition MarkdownEmphasisClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownStrongEmphasisClassifType")]
	internal static ClassificationTypeDefinition MarkdownStrongEmphasisClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownStrikethroughClassifType")]
	internal static ClassificationTypeDefinition MarkdownStrikethroughClassifType = null;

	[Export(typeof(ClassificationTypeDefinition))]
	[Name("CodeSMART.MarkdownUnderlineClassifType")]
	internal static ClassificationTypeDefinition MarkdownUnderlineClassifType = null;

	#endregion

	/// <summary>
	/// Called by the editor once for each view and buffer pair, and for each requested tag type, so
	/// one view can get several calls here.
	/// </summary>
	public ITagger<T> CreateTagger<T>( ITextView textView, ITextBuffer buffer ) where T : ITag
	{
		try
		{
			// The highlighter maps its comment spans onto the view's own snapshot, so it only
			// serves the view's top buffer.
			if( textView == null || buffer != textView.TextBuffer )
			{
				// Returning null means the editor gets no tagger for that buffer, for example a
				// source buffer under a projection.
				return null;
			}
			// Keying the property by the highlighter type makes the classification request and the
			// adornment request share one instance. The factory lambda runs only on the first call
			// for the view.
			CommentHighlighter highlighter = textView.Properties.GetOrCreateSingletonProperty( typeof( CommentHighlighter ), () =>
			{
				CommentHighlighter created = new CommentHighlighter( textView, buffer, this.classificationRegistry, this.aggregatorFactory, GetCommentStyle( buffer.ContentType ) );
				// Ties disposal to the view's lifetime, because the property bag keeps the
				// highlighter alive for as long as the view exists.
				textView.Closed += ( sender, args ) => created.Dispose();
				return created;
			} );
			// The 'as' cast yields null when T is a tag type the highlighter does not implement,
			// so such a request gets no tagger.
			return highlighter as ITagger<T>;
		}
		catch( Exception ex )
		{
			// Any failure is only logged, and the view simply shows no rich comments.
			DebugLog.LogException( ex );
			return null;
		}
	}

	/// <summary>
	/// Visual Basic comments start with a quote, XML-like documents with "&lt;!--", markdown has no
	/// token; any other code uses "//".
	/// </summary>
	internal static CommentStyle GetCommentStyle( IContentType contentType )
	{
		// The first match wins. IsOfType is also true for content types derived from the named
		// one, so a type deriving from XML takes the Xml branch.
		if( contentType.IsOfType( "Basic" ) )
		{
			return CommentStyle.Single_Quote;
		}
		if( contentType.IsOfType( "XML" ) || contentType.IsOfType( "XAML" ) || contentType.IsOfType( "HTML" ) || contentType.IsOfType( "htmlx" ) )
		{
			return CommentStyle.Xml;
		}
		if( contentType.IsOfType( "markdown" ) )
		{
			return CommentStyle.MarkdownSpecific;
		}
		// A C# buffer, for example, fails all three checks and lands here.
		return CommentStyle.Double_Slash;
	}
}
