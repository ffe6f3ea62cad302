// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Call control support and state.
    /// </summary>
    public enum CallControlSupport
    {
        No,
        Yes,
        Unknown,
        ErrorUnknown,
        None,
        Mechanical,
        Tap,
        Bis = Mechanical,
        Cis = Tap
    }
}
