/// <summary>
/// Contract for a symbol reporting its display name, description and availability.
/// </summary>
internal interface IContainedSymbol
{
    string GetDisplayName();

    string GetDescription();

    bool IsAvailable();
}
