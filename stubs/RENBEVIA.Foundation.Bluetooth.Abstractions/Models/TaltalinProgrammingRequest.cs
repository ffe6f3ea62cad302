// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Raw frame sent to a hearing instrument by the programming service.
    /// </summary>
    public class TaltalinProgrammingRequest
    {
        /// <summary>
        /// Creates the request.
        /// </summary>
        public TaltalinProgrammingRequest(byte[] data, int expectedAnswerLength)
        {
            Data = data;
            ExpectedAnswerLength = expectedAnswerLength;
        }

        /// <summary>
        /// Frame to send.
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// Length of the expected answer.
        /// </summary>
        public int ExpectedAnswerLength { get; }
    }
}
