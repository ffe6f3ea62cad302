namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Remote-control features the brand offers.
/// </summary>
internal interface IFeatureAvailabilityService
{
    /// <summary>
    /// Whether the volume sliders show waves.
    /// </summary>
    Task<bool> IsVolumeControlWavesAvailable();

    /// <summary>
    /// Whether the streaming slider shows waves.
    /// </summary>
    Task<bool> IsStreamingControlWavesAvailable();

    /// <summary>
    /// Whether the tinnitus slider shows waves.
    /// </summary>
    Task<bool> IsTinnitusControlWavesAvailable();

    /// <summary>
    /// Whether the user may adjust both sides separately.
    /// </summary>
    Task<bool> IsUserAllowedToAdjustIndependently();
}
