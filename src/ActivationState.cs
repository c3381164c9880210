/// <summary>
/// Whether the features run: Enabled, or off because of the licence or trial state.
/// </summary>
internal enum ActivationState
{
    Enabled = 0,
    Disabled,
    Expired,
    Blocked
}
