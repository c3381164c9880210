/*
 * Find marker tag that passes level 6 to its base.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMarker;

internal sealed class ProFindLevel6Tag : ProFindMarkerTag
{
	public ProFindLevel6Tag() : base(6) { }
}
