// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Kind of streaming device.
    /// </summary>
    public enum StreamingDevice
    {
        Phone,
        Tv
    }
}
