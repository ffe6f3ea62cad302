using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// Writes fitting settings to the hearing aids.
/// </summary>
public interface IFittingSettingsApplier
{
    /// <summary>
    /// Writes the settings and reports once whether every side took them.
    /// </summary>
    Task ApplyFittingSettings(FittingSettingsDto settings, Action<bool> onFittingSettingsApplied);
}
