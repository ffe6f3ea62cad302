using Component.Telecare.Chat.Services.Interfaces;
using Microsoft.Maui.ApplicationModel;

namespace Component.Telecare.Chat.Services;

/// <summary>
/// Opens addresses through the platform's launcher.
/// </summary>
public class LaunchUrlService : ILaunchUrlService
{
    private readonly ILauncher _launcher;

    /// <summary>
    /// Opens the addresses with the launcher.
    /// </summary>
    public LaunchUrlService(ILauncher launcher)
    {
        _launcher = launcher;
    }

    /// <inheritdoc />
    public void OpenUri(string uri) => _launcher.OpenAsync(uri);
}
