/// <summary>
/// The button that closed the find dialog: Find, or Replace (a preview of the replacement).
/// </summary>
internal enum FindAction
{
  FIND,
  REPLACE
}
