/*
 * Exports an editor marker format named CS14SuperCopyPaste that draws a one-unit gray border with
 * alpha 0x80 at ZOrder 1.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;
using System.Windows.Media; 

[Name("CS14SuperCopyPaste")]
[Export(typeof (EditorFormatDefinition))]
internal sealed class SuperCopyPasteMarkerFormat : MarkerFormatDefinition
{
    public SuperCopyPasteMarkerFormat()
    {
        try
        {
            this.ZOrder = 1;

            this.Border = new Pen(
                new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#80A0A0A0")), 1);
                
        }
        catch (Exception e)
        {
            // If building the format fails, the error is logged and the remaining properties keep
            // their defaults.
            DebugLog.LogException(e);
        }
    }
}
