using Component.HaDataProvider.Services;
using Microsoft.Maui.Devices;

namespace Component.HaDataProvider.Maui.Platforms;

/// <summary>
/// Tells the HA data provider which platform the app runs on.
/// </summary>
public class PlatformService(IDeviceInfo deviceInfo) : IPlatformService
{
    /// <inheritdoc />
    public bool IsAndroid()
    {
        return deviceInfo.Platform == DevicePlatform.Android;
    }
}
