// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Audio.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Audio.Abstractions.Exception
{
    /// <summary>
    /// Thrown when the phone's audio state keeps a tone from being played to the hearing instruments.
    /// </summary>
    public class ToneStatusException : System.Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public ToneStatusException(string message)
            : base(message)
        {
        }
    }
}
