/*
 * Holds a solid colour brush together with an integer index, both set by the constructor; the
 * getters and setters read and write the two fields as they are, without checks, so a null brush
 * or any index is kept.
 */
using System.Windows.Media;

internal sealed class BrushIndex
{
    private SolidColorBrush _BackgroundBrush;
    private int _IconSelect;

    public BrushIndex(SolidColorBrush brush, int iconSelect)
    {
        SetBrush(brush);
        SetIndex(iconSelect);
    }

    public SolidColorBrush GetBrush()
    {
        return _BackgroundBrush;
    }

    public void SetBrush(SolidColorBrush brush)
    {
        _BackgroundBrush = brush;
    }

    public int GetIndex()
    {
        return _IconSelect;
    }

    public void SetIndex(int iconSelect)
    {
        _IconSelect = iconSelect;
    }
}
