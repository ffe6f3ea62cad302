using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Temporary modes of the hearing aids and the user's favourite one.
/// </summary>
internal interface IMyModeService
{
    /// <summary>
    /// The mode of one side.
    /// </summary>
    Task<TemporaryHearingInstrumentSetting> GetAsync(Side side);

    /// <summary>
    /// What keeps a mode from being enabled.
    /// </summary>
    Task<ModeLimitations> CanBeEnabledAsync();

    /// <summary>
    /// Switches both sides to the mode; true on success.
    /// </summary>
    Task<bool> WriteAsync(TemporaryHearingInstrumentSetting setting);

    /// <summary>
    /// Stores the user's favourite mode.
    /// </summary>
    Task SetFavoriteMode(TemporaryHearingInstrumentSetting setting);

    /// <summary>
    /// The user's favourite mode.
    /// </summary>
    Task<TemporaryHearingInstrumentSetting> GetFavoriteMode();
}
