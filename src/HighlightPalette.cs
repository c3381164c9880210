/*
 * Maps keys to brushes from a list built once from marker colors 1 through
 * LimitDefaults.GetMaxItems(). ResetSlots forgets the key assignments but keeps the brushes.
 */
using Microsoft.VisualStudio;
using System.Collections.Generic;
using System.Windows.Media;

/// <summary>
/// Provides brushes for coloring all matches
/// </summary>
internal sealed class HighlightPalette
{

    private Dictionary<string, int> slots;
    private List<SolidColorBrush> brushes;

    public HighlightPalette()
    {

        int ib;

        brushes = new List<SolidColorBrush>();

        for (ib = 1; ib <= LimitDefaults.GetMaxItems(); ib++)
        {
            brushes.Add(new SolidColorBrush(MarkerColors.GetMarkerColor(ib)));
        }

        slots = new Dictionary<string, int>();
    }


    public BrushIndex GetColorSlot(string key)
    {
        int i;

        if (slots.ContainsKey(key))
        {
            i = slots[key];
        }
        else
        {
            int ii = slots.Count;
            // Each new key takes the next index until the last one, which every later key then
            // shares. With a maximum of 5, the first four keys get 0 to 3 and every further key
            // gets 4.
            i = ((ii < LimitDefaults.GetMaxItems() - 1) ? ii : LimitDefaults.GetMaxItems() - 1);

            slots.Add(key, i);
        }

        return new BrushIndex(brushes[i], i);
    }

    public void ResetSlots()
    {
        slots.Clear();
    }

}
