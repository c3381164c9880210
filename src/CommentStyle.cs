/// <summary>
/// Comment syntax a CommentHighlighter works on; it sets the start token markers follow.
/// </summary>
internal enum CommentStyle
{
	Single_Quote,
	Double_Slash,
	Xml,
	MarkdownSpecific
}
