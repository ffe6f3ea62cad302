using Component.Contracts.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Decides which tabs the remote control shows.
/// </summary>
internal interface ITabControlViewModelHelper
{
    /// <summary>
    /// Whether the current program offers directional hearing.
    /// </summary>
    Task<bool> IsDirectionalHearingSupported();

    /// <summary>
    /// Whether the master side's current program has a tinnitus noiser.
    /// </summary>
    Task<bool> IsTinnitusSupported();

    /// <summary>
    /// Whether every side's current program has sound balance.
    /// </summary>
    Task<bool> IsSoundBalanceSupported();

    /// <summary>
    /// Whether the brand offers sound balance.
    /// </summary>
    Task<FeatureStatus> GetSoundBalanceFeatureStatus();

    /// <summary>
    /// Whether a streaming device is bonded.
    /// </summary>
    Task<bool> IsStreamingSupported();

    /// <summary>
    /// Whether a side is a CROS or BiCROS instrument.
    /// </summary>
    Task<bool> IsCrosBiCrosSupported();

    /// <summary>
    /// Opens the program list.
    /// </summary>
    Task NavigateToProgramSelectionPage();
}
