// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Firmware version of the hearing instruments.
    /// </summary>
    public interface IFirmwareVersionExtension : IReadableExtension<Version>
    {
    }
}
