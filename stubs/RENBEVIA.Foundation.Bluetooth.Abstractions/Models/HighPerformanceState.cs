// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// High performance link state of one hearing instrument.
    /// </summary>
    public enum HighPerformanceState
    {
        AvailablePerformance,
        Active
    }
}
