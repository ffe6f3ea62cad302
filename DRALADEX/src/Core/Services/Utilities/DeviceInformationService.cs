using Component.Contracts;
using Microsoft.Maui.Devices;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// The size and density of the device's main display, in device-independent units.
/// </summary>
public class DeviceInformationService(IDeviceDisplay deviceDisplay) : IDeviceInformationService
{
    private const double SmallDeviceWidth = 360;

    /// <inheritdoc />
    public double GetDeviceMainDisplayDensity() => deviceDisplay.MainDisplayInfo.Density;

    /// <inheritdoc />
    public double GetDeviceHeight() => deviceDisplay.MainDisplayInfo.Height / GetDeviceMainDisplayDensity();

    /// <inheritdoc />
    public double GetDeviceWidth() => deviceDisplay.MainDisplayInfo.Width / GetDeviceMainDisplayDensity();

    /// <summary>
    /// Whether the display is narrower than a common phone's 360 units.
    /// </summary>
    public bool IsSmallDevice() => GetDeviceWidth() < SmallDeviceWidth;
}
