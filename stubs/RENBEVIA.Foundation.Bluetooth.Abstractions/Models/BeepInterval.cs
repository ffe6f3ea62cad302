// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Interval of the low battery beep.
    /// </summary>
    public enum BeepInterval
    {
        Always,
        ThreeMinutes,
        FiveMinutes,
        SevenMinutes,
        Undefined,
        Unknown
    }
}
