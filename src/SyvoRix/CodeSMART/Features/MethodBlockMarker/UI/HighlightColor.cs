/*
 * Method block marker highlight colors; None is 10, so a default (zero) value means Yellow.
 */
namespace SyvoRix.CodeSMART.Features.MethodBlockMarker.UI
{
    internal enum HighlightColor
    {
        Yellow = 0,
        Green = 1,
        Cyan = 2,
        Magenta = 3,
        Red = 4,
        Blue = 5,
        Purple = 6,
        Gray = 7,
        ForNavigate = 8,
        CodeMapHistory = 9,
        None = 10,
    }
}
