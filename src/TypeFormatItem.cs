/// <summary>
/// Marker tag passing 8 to its base.
/// </summary>
internal sealed class TypeFormatItem : ProFindMarkerTag
{
	public TypeFormatItem()
		: base(8)
	{
	}
}
