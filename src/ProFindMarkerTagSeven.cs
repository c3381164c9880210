internal sealed class ProFindMarkerTagSeven : ProFindMarkerTag
{
  public ProFindMarkerTagSeven() :
    base(7)
  {
  }
}
