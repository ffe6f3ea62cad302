// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Audio.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Audio.Abstractions.Models;

namespace RENBEVIA.Foundation.Audio.Abstractions.Contracts
{
    /// <summary>
    /// Plays the SDK's tones on the phone.
    /// </summary>
    public interface ISoundPlayManager
    {
        /// <summary>
        /// The output routes checked before a tone is played.
        /// </summary>
        TonePlayCheck TonePlayCheck { get; }

        /// <summary>
        /// Sets the output routes checked before a tone is played.
        /// </summary>
        void SetTonePlayCheck(TonePlayCheck tonePlayCheck);
    }
}
