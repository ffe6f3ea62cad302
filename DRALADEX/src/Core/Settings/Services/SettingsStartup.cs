using DryIoc;

namespace DRALADEX.Core.Settings.Services;

/// <summary>
/// Registers the app's settings services.
/// </summary>
public static class SettingsStartup
{
    /// <summary>
    /// Registers the settings services in the container.
    /// </summary>
    public static void Init(DryIoc.IContainer container)
    {
    }
}
