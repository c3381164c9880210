using System;
using System.Windows;
using System.Windows.Controls;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;

using App.CodeMap;

/// <summary>
/// The render-pass halves of the end-of-block details layer: placing a detail panel at the end of
/// the closing line and taking one off the layer.
/// </summary>
internal sealed partial class EobDetailsAdornmentLayer {

    private sealed partial class RemoveElementState {
        /// <summary>
        /// Takes the removed element's panel off the layer.
        /// </summary>
        public void RemoveAdornment() {
            Owner.RemoveEntryPanel(Entry);
        }
    }

    private sealed partial class RemoveRegionState {
        /// <summary>
        /// Takes the removed region's panel off the layer.
        /// </summary>
        public void RemoveAdornment() {
            Owner.RemoveEntryPanel(Entry);
        }
    }

    private sealed partial class DetailPlacementState {
        /// <summary>
        /// Places the entry's panel (the one handed over from a renamed entry, else its own, else a
        /// new one) at the end of the line that closes the body. An entry whose closing line is not
        /// formatted now is left unplaced.
        /// </summary>
        public void ShowAdornment() {
            try {
                AdornmentLayout? layout = Owner.GetAdornmentLayout(Entry);
                if (layout == null) {
                    return;
                }
                ITrackingSpan target = Entry.CodeElement != null ? Entry.CodeElement.GetElementTrackingSpan() : Entry.Region.GetTrackingSpan();

                EobDetailPanel panel = Panel ?? Entry.EobDetailUI;
                if (Entry.EobDetailUI != null && Entry.EobDetailUI != panel) {
                    Owner.adornmentLayer.RemoveAdornment(Entry.EobDetailUI);
                }
                if (panel != null) {
                    // Removing detaches the click handler (OnAdornmentRemoved); it is attached again
                    // below, so a panel never holds it twice.
                    Owner.adornmentLayer.RemoveAdornment(panel);
                    panel.SetTrackingSpan(target);
                }
                else {
                    panel = new EobDetailPanel(target);
                }
                Entry.EobDetailUI = panel;

                panel.DataContext = Entry;
                panel.FontFamily = PackageServices.GetEditorFontFamily();
                panel.FontSize = PackageServices.GetEditorFontSize() * Owner._scf;
                panel.Foreground = Owner._txtColor;
                panel.ApplyOpacityResources();
                // With hotspots on, a red arrow after the details marks the label as a link to the
                // block's start.
                panel.HotspotText.Text = Owner._optHotspot ? " \u2191" : string.Empty;
                if (Owner._optHotspot) {
                    panel.AddSpanChangedHandler(new EventHandler<EobDetailPanel.TrackingSpanEventArgs>(Owner.OnClickScroll));
                }

                // Centred on the closing line: a 16 pixel line and a 12 pixel panel give a top 2
                // pixels below the line's top.
                panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(panel, layout.Value.TextLeft);
                Canvas.SetTop(panel, layout.Value.TextLineTop + (layout.Value.TextLineHeigth - panel.DesiredSize.Height) / 2);
                Owner.adornmentLayer.AddAdornment(AdornmentPositioningBehavior.TextRelative, layout.Value.IntersectionSpan, null, panel, new AdornmentRemovedCallback(Owner.OnAdornmentRemoved));
            }
            catch (Exception ex) {
                DebugLog.LogException(ex);
            }
        }
    }

    /// <summary>
    /// Takes an entry's panel off the layer and forgets it.
    /// </summary>
    private void RemoveEntryPanel(CodeMapEntry entry) {
        try {
            if (entry != null && entry.EobDetailUI != null) {
                adornmentLayer.RemoveAdornment(entry.EobDetailUI);
                entry.EobDetailUI = null;
            }
        }
        catch (Exception ex) {
            DebugLog.LogException(ex);
        }
    }
}
