/// <summary>
/// Contract for any object offering a parameterless Reset operation.
/// </summary>
internal interface IResettable
{
    void Reset();
}
