/*
 * Adds a regular expression pattern and its RegexOptions to the ValueHolder base, through plain
 * get and set pairs with no validation. The pattern stays null until SetPattern is called.
 */
using System.Text.RegularExpressions;

sealed class SearchOptions : ValueHolder<TreeNodeItem, App.CodeMap.SearchResultItem2>
{
    private System.Text.RegularExpressions.RegexOptions regexOptions;
    public void SetRegexOptions(System.Text.RegularExpressions.RegexOptions aValue)
    {
        this.regexOptions = aValue;
    }
    public System.Text.RegularExpressions.RegexOptions GetRegexOptions()
    {
        return this.regexOptions;
    }

    private string regexText;
    public void SetPattern(string aValue)
    {
        this.regexText = aValue;
    }
    public string GetPattern()
    {
        return this.regexText;
    }
}
