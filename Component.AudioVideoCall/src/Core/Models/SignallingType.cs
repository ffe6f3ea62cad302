/*
 * Signalling modes Auto, Manual and ExtendedAuto, numbered from 1.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum SignallingType
    {
        Auto = 1,
        Manual,
        ExtendedAuto
    }
}
