namespace DRALADEX.Core.Interfaces.Services.Managers;

/// <summary>
/// Applies the phone's display settings to the app.
/// </summary>
public interface IDeviceSettingsManager
{
    /// <summary>
    /// Applies the phone's font scale.
    /// </summary>
    void SetFontScale();
}
