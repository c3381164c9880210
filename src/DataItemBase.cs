/// <summary>
/// Contract for items holding a code map item path and parameter list.
/// </summary>
internal interface DataItemBase
{
    string CodeMapItemPath { get; set; }

    string ParameterList { get; set; }
}
