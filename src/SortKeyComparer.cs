/*
 * Orders CodeMapItem objects by SortKey, either ordinally or culture-invariant ignoring case as
 * chosen by SetOrdinal. If either argument is not a CodeMapItem, the two compare as equal.
 */
using App.CodeMap;
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class SortKeyComparer : IComparer
{
	private bool isOrdinal;

	public bool IsOrdinal()
	{
		return this.isOrdinal;
	}

	public void SetOrdinal(bool value)
	{
		this.isOrdinal = value;
	}

	public int Compare(object x, object y)
	{
		CodeMapItem left = x as CodeMapItem;
		CodeMapItem right = y as CodeMapItem;
		if (left != null && right != null)
		{
			return (this.IsOrdinal() ? StringComparer.Ordinal : StringComparer.InvariantCultureIgnoreCase).Compare(left.SortKey, right.SortKey);
		}
		return 0;
	}
}
