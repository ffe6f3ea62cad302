using DRALADEX.Core.FirmwareUpdateNotification.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace DRALADEX.Core.FirmwareUpdateNotification;

/// <summary>
/// Registers the FirmwareUpdateNotification feature.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the feature's services.
    /// </summary>
    public static void AddFirmwareUpdateNotification(IServiceCollection services)
    {
        services.AddTransient<FirmwareUpdateNotificationDebugViewModel>();
    }
}
