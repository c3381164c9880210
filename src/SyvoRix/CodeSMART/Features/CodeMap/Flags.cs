/*
 * Color flags for code map items; _None (zero) is the default.
 */
namespace SyvoRix.CodeSMART.Features.CodeMap
{
    internal enum Flags
    {
        _None = 0,
        Red = 1,
        Green = 2,
        Yellow = 3,
        Blue = 4,
        Purple = 5,
        Gray = 6,
    }
}
