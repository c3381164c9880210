/// <summary>
/// A marker tag that only passes level 8 to its base.
/// </summary>
internal sealed class ProFindLevel8Tag : ProFindMarkerTag
{
	public ProFindLevel8Tag()
		: base(8)
	{
	}
}
