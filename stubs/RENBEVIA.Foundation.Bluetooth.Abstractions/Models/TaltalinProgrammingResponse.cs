// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Raw frame answered by a hearing instrument through the programming service.
    /// </summary>
    public class TaltalinProgrammingResponse
    {
        /// <summary>
        /// Creates the response.
        /// </summary>
        public TaltalinProgrammingResponse(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// Answered frame.
        /// </summary>
        public byte[] Data { get; }
    }
}
