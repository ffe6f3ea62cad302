using Component.Contracts.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Constants;

/// <summary>
/// Configuration entries the remote control keeps.
/// </summary>
internal static class InternalConfigurationKeys
{
    private const string ServiceName = "Component.RemoteControl";

    /// <summary>
    /// Whether the user chose separate sliders for both sides.
    /// </summary>
    public static ConfigurationKey<bool> AdjustIndependentlyKey { get; } = new(ServiceName, nameof(AdjustIndependentlyKey));

    /// <summary>
    /// Whether a streaming device was bonded when the hearing aids were last connected.
    /// </summary>
    public static ConfigurationKey<bool> IsStreamingDeviceBonded { get; } = new(ServiceName, nameof(IsStreamingDeviceBonded));

    /// <summary>
    /// The user's favourite mode.
    /// </summary>
    public static ConfigurationKey<TemporaryHearingInstrumentSetting> FavoriteMode { get; } = new(ServiceName, nameof(FavoriteMode));
}
