using System.Threading.Tasks;
using Component.Http.Model;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The backend's four-band equalizer settings calls.
/// </summary>
public interface IEqualizerSettingsRemoteDataManager
{
    Task<EqualizerSettingsWrapper> GetEqualizerSettingsAsync(string settingsUuid);

    Task<Response> PostEqualizerSettingsApplyStatusAsync(string settingsUuid, string updateMessage);
}
