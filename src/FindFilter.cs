/// <summary>
/// Where a find runs, in the order of the dialog's saved scope codes (PF_LastScope 0 to 3).
/// </summary>
internal enum FindFilter
{
  ActiveDocument = 0,
  OpenDocuments = 1,
  Solution = 2,
  AllFiles = 3
}
