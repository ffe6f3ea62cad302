// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// State of the phone's Bluetooth adapter.
    /// </summary>
    public enum AdapterState
    {
        Off,
        On
    }
}
