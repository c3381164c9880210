/*
 * Holds one filterable entry for a list: its index, text, a tracking point, flags for search
 * match, visibility, filtering and selection, a list of T0 items, a T1 tag and a background brush.
 * Every member is a plain get/set pair with no checks or links between flags. The constructor
 * fills the index, text and items and leaves everything else at its default: false, null or
 * default(T1).
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Operations;
using System.Collections.Generic;

internal abstract class FilterItem<T0, T1>
{
    /// <summary>
    /// Backing value for GetIndex and SetIndex; holds whatever index the constructor or caller
    /// supplies.
    /// </summary>
    private int lno;
    private ITrackingPoint trPt;
    private string lnos;
    private bool matchesSearch;
    private bool isVisible;
    /// <summary>
    /// IsFilteredOut and IsFilteredOutIndividually are independent flags; nothing in this class
    /// derives one from the other.
    /// </summary>
    private bool isFilteredOut;
    private bool isFilteredOutInd;
    private bool isSelected;
    /// <summary>
    /// The list reference passed in is stored as is, so later changes made through it show here.
    /// </summary>
    private IList<T0> items;
    private T1 tag;

    /// <summary>
    /// Null until a caller assigns a brush.
    /// </summary>
    private System.Windows.Media.SolidColorBrush back;

    public FilterItem(int index, string line, IList<T0> items)
    {
        SetIndex(index);
        Text = line;
        SetItems(items);
    }

    public int GetIndex()
    {
        return lno;
    }
    public void SetIndex(int val)
    {
        lno = val;
    }

    public ITrackingPoint GetTrackingPoint()
    {
        return trPt;
    }
    public void SetTrackingPoint(ITrackingPoint val)
    {
        trPt = val;
    }

    public string Text
    {
        get { return lnos; }
        set { lnos = value; }
    }

    public bool GetMatchesSearch()
    {
        return matchesSearch;
    }
    public void SetMatchesSearch(bool val)
    {
        matchesSearch = val;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }
    public void SetIsVisible(bool val)
    {
        isVisible = val;
    }

    public bool IsFilteredOut
    {
        get { return isFilteredOut; }
        set { isFilteredOut = value; }
    }
    public bool IsFilteredOutIndividually
    {
        get { return isFilteredOutInd; }
        set { isFilteredOutInd = value; }
    }
    public bool IsSelected
    {
        get { return isSelected; }
        set { isSelected = value; }
    }

    public IList<T0> GetItems()
    {
        return items;
    }
    public void SetItems(IList<T0> val)
    {
        items = val;
    }

    public T1 GetTag()
    {
        return tag;
    }
    public void SetTag(T1 val)
    {
        tag = val;
    }

    public System.Windows.Media.SolidColorBrush Background
    {
        get { return back; }
        set { back = value; }
    }
}
