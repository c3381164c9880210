/*
 * Member categories for code map items, with overrides and event-handler methods kept separate;
 * _Unknown is the last value.
 */
namespace SyvoRix.CodeSMART.Features.CodeMap
{
    internal enum CodeMapItemKind
    {
        Constant = 0,
        Constructor = 1,
        EnumItem = 2,
        Event = 3,
        Method = 4,
        MethodEventHandler = 5,
        MethodOverride = 6,
        Operator = 7,
        Property = 8,
        PropertyOverride = 9,
        Variable = 10,
        _Unknown = 11,
    }
}
