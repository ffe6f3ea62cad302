using System;
using System.Threading.Tasks;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// Applies four-band equalizer settings sent in the chat to the hearing aids.
/// </summary>
public interface IApplyFourBandEqualizerSettingsService
{
    /// <summary>
    /// Raised with the update message once the backend knows the settings were applied.
    /// </summary>
    event Action<string> SuccessfullyApplied;

    Task ApplyEqualizerSettingsAsync(string settingsUuid);
}
