namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// CROS and BiCROS volume of the hearing aids.
/// </summary>
internal interface ICrosVolumeService
{
    /// <summary>
    /// Whether a side is a CROS or BiCROS instrument.
    /// </summary>
    Task<bool> IsSupportedAsync();
}
