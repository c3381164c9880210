/*
 * Keeps popup item switches as bits of one 32-bit value, where PopupItem value n maps to bit n -
 * 1.
 */
using SyvoRix.CodeSMART.Features.CodeMap;

internal sealed class PopupItemFlags
{
    uint flagsValue;

    public PopupItemFlags(uint value)
    {
        this.SetFlags(value);
    }

    public uint GetFlags()
    {
        return flagsValue;
    }

    public void SetFlags(uint flags)
    {
        flagsValue = flags;
    }

    public bool HasFlag(PopupItem number)
    {
        uint filter= GetFilter((int)number);
        return (GetFlags() & filter) == filter;
    }

    public void SetFlag(PopupItem number, bool value)
    {
        uint filter = GetFilter((int)number);
        SetFlags(value ? GetFlags() | filter : GetFlags() & ~filter);
    }

    /// <summary>
    /// Keeps the low i bits, then clears the low i - 1, leaving only bit i - 1; for i = 3, 7
    /// becomes 4.
    /// </summary>
    private uint GetFilter(int i)
    {
        int num = -1;
        int shift = 32 - i;
        int temp = (int)((uint)(num << shift) >> shift);
        shift = i - 1;
        return (uint)((int)((uint)temp >> shift) << shift);
    }
}
