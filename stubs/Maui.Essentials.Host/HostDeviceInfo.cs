// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
namespace Maui.Essentials.Host
{
    /// <summary>
    /// The device the host stands in for, as the host sets it.
    /// </summary>
    public class HostDeviceInfo : IDeviceInfo
    {
        public string Model { get; set; }

        public string Manufacturer { get; set; }

        public string Name { get; set; }

        public Version Version { get; set; } = new(12, 0);

        public string VersionString => Version.ToString();

        public DevicePlatform Platform { get; set; } = DevicePlatform.Android;

        public DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;

        public DeviceType DeviceType => DeviceType.Virtual;
    }
}
