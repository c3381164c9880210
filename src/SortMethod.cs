/// <summary>
/// How the code map orders its items: by position in the code (as in code) or by scope, kind and name; stored as CM_Sort.
/// </summary>
internal enum SortMethod
{
    AsInCode = 0,
    ScopeAndRegionNameOnly = 1
}
