// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Power-on delay.
    /// </summary>
    public enum Delay
    {
        Short,
        Normal,
        ExtraShort,
        Long,
        Unknown
    }
}
