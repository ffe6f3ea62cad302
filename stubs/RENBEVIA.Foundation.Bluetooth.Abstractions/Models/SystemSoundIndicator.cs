// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// System sound that indicates a low battery.
    /// </summary>
    public enum SystemSoundIndicator
    {
        Unknown
    }
}
