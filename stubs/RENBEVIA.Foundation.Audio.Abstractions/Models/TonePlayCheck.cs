// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Audio.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Audio.Abstractions.Models
{
    /// <summary>
    /// Output routes a tone is checked against before it plays.
    /// </summary>
    [Flags]
    public enum TonePlayCheck
    {
        None = 0,
        VoiceCallSpeaker = 1,
        PhoneSpeaker = 2,
        VoiceCallBluetooth = 4
    }
}
