// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Audio (not served by any registry); the phone's audio output is a device.
using RENBEVIA.Foundation.Audio.Abstractions.Contracts;
using RENBEVIA.Foundation.Audio.Abstractions.Models;

namespace RENBEVIA.Foundation.Audio
{
    /// <summary>
    /// Keeps the output routes that tones are checked against.
    /// </summary>
    public class SoundPlayManager : ISoundPlayManager
    {
        /// <inheritdoc />
        public TonePlayCheck TonePlayCheck { get; private set; }

        /// <inheritdoc />
        public void SetTonePlayCheck(TonePlayCheck tonePlayCheck) => TonePlayCheck = tonePlayCheck;
    }
}
