using System.Threading.Tasks;
using Component.Http.Model;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The four-band equalizer settings sent by the hearing-care professional; failures come back as NotUsed.
/// </summary>
public interface IEqualizerSettingsRepository
{
    Task<EqualizerSettingsWrapper> GetEqualizerSettingsAsync(string settingsUuid);

    Task<Response> PostEqualizerSettingsApplyStatusAsync(string settingsUuid, string updateMessage);
}
