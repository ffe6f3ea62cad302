using Component.Telecare.Chat.Services.Interfaces;
using Microsoft.Maui.ApplicationModel;

namespace Component.Telecare.Chat.Services;

/// <summary>
/// Opens addresses through the platform's launcher.
/// </summary>
public class LaunchUrlService : ILaunchUrlService
{
    /// <inheritdoc />
    public void OpenUri(string uri) => Launcher.Default.OpenAsync(uri);
}
