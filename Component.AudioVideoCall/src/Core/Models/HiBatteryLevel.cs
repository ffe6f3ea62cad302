/*
 * Battery classification that GetHiBatteryLevel derives from a percentage; that method never
 * returns Unknown.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum HiBatteryLevel
    {
        Unknown,
        Normal,
        Low
    }
}
