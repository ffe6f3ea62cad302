using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// What the assistant reads from and writes to the connected hearing system.
/// </summary>
public interface IHearingSystemAdapter
{
    /// <summary>
    /// While true the hearing system's sides count as connected, whatever their connection status.
    /// </summary>
    bool UseMockHiConnection { get; set; }

    Task<StreamingSource> GetStreamingSource();
    Task<string> GetFirmwareVersion();
    Task<string> GetDigitalAssistantGuidAsync();

    /// <summary>
    /// The assistant status and settings of the first connected hearing aid; null when none can be read.
    /// </summary>
    Task<HiSettingsContext> GetHiSettingsContextAsync();

    /// <summary>
    /// Writes the settings to every side; true when all sides took them.
    /// </summary>
    Task<bool> SetActorSettingsAsync(ActorSettings actorSettings);

    /// <summary>
    /// Clears the hearing aids' "changed by the assistant" flag.
    /// </summary>
    Task ResetChangedAsync();
}
