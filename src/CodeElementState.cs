/// <summary>
/// State of one find result set: Disabled until a search has filled it, then the action that
/// filled it.
/// </summary>
internal enum CodeElementState
{
  Disabled = 0,
  Find,
  Replace
}
