/// <summary>
/// Part of a code element to select: all of it, a function, or a property's getter or setter.
/// </summary>
internal enum ElementPart
{
    Whole,
    Function,
    Getter,
    Setter
}
