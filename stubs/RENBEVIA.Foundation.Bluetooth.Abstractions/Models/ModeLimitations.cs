// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// What keeps a mode from being enabled.
    /// </summary>
    public enum ModeLimitations
    {
        None,
        ImmediateStreamingPossiblyOngoing
    }
}
