/*
 * Marker format that takes its border and fill from a single colour for its MarkerKind. It
 * reapplies that colour whenever the package raises VsOptionsChanged.
 */
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Operations;
using System;
using System.Windows.Media;

internal class OptionsMarkerFormat : MarkerFormatDefinition
{
    public OptionsMarkerFormat(MarkerKind markerKind)
    {
        try
        {
            this.markerKind = markerKind;
            Setup_DngMrkClrFmtDef();
            // The subscription keeps this instance reachable from the package for as long as the
            // package holds the event.
            PackageServices.GetPackage().VsOptionsChanged += new EventHandler(this.Setup_DngMrkClrFmtDef);
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }

    private void Setup_DngMrkClrFmtDef(object param, EventArgs ign)
    {
        try
        {
            Setup_DngMrkClrFmtDef();
        }
        catch (Exception err)
        {
            DebugLog.LogException(err);
        }
    }
    private void Setup_DngMrkClrFmtDef()
    {
        // One brush serves both the fill and a pen 1.0 wide for the border.
        var brush = new SolidColorBrush(ClassificationColors.ColorFor(markerKind));
        this.Border = new Pen(brush, 1.0);
        this.Fill = brush;
    }



    #region Variables
    MarkerKind markerKind;
    #endregion

}
