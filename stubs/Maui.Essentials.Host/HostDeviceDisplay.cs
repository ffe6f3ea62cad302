// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using Microsoft.Maui.Devices;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// The host's screen: a phone's portrait display, as the host sets it.
    /// </summary>
    public class HostDeviceDisplay : IDeviceDisplay
    {
        /// <inheritdoc />
        public bool KeepScreenOn { get; set; }

        /// <inheritdoc />
        public DisplayInfo MainDisplayInfo { get; set; } = new(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

        /// <inheritdoc />
        public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
    }
}
