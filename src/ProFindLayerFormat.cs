using System.Windows.Controls;
using System.Windows.Forms;
using SyvoRix.CodeSMART.Features.CodeMarker;

internal sealed class ProFindLayerFormat : ProFindMarkerTag
{
	/// <summary>
	/// The base is given the layer index 6.
	/// </summary>
	public ProFindLayerFormat() : base(6) { }
}
