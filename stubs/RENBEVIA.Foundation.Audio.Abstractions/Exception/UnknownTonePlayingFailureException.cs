// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Audio.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Audio.Abstractions.Exception
{
    /// <summary>
    /// A tone could not be played for a reason the audio layer cannot name.
    /// </summary>
    public class UnknownTonePlayingFailureException : ToneStatusException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public UnknownTonePlayingFailureException()
            : base("The tone could not be played.")
        {
        }
    }
}
