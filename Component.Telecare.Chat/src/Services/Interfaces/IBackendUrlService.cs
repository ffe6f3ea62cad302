using System.Threading.Tasks;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat backend's addresses for the configured environment.
/// </summary>
public interface IBackendUrlService
{
    string ChatUrl { get; }

    string ChatReadUrl { get; }

    string EqualizerSettingsUrl { get; }

    /// <summary>
    /// A format with {0} for the settings uuid.
    /// </summary>
    string ApplyEqualizerSettingUrl { get; }

    string BaseUri { get; set; }

    Task EvaluateBaseUri();
}
