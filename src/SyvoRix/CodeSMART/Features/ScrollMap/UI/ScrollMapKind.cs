/*
 * Scroll map kinds; None is -1, so a default (zero) value means ProFind.
 */
namespace SyvoRix.CodeSMART.Features.ScrollMap.UI
{
    internal enum ScrollMapKind
    {
        None = -1,
        ProFind = 0,
        Spellist = 1,
        StringsReview = 2,
        CodeHighlight = 3,
    }
}
