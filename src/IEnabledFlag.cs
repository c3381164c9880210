/// <summary>
/// Contract for an on/off flag that can be queried, set or applied.
/// </summary>
internal interface IEnabledFlag
{
    void ApplyFlag(bool value);

    bool IsEnabled();

    void SetEnabled(bool value);
}
