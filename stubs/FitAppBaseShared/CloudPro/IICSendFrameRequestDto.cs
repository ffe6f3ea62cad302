// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Request to send one raw I2C frame to a hearing instrument.
    /// </summary>
    public class IICSendFrameRequestDto : CloudBaseDto
    {
        /// <summary>
        /// Hearing instrument to send the frame to.
        /// </summary>
        public Side Side { get; set; }

        /// <summary>
        /// Frame to send.
        /// </summary>
        public byte[] RequestData { get; set; }

        /// <summary>
        /// Number of bytes the answer is expected to have.
        /// </summary>
        public int ExpectedAnswerLength { get; set; }

        /// <summary>
        /// Time in milliseconds the transfer may take.
        /// </summary>
        public int BleTransceiveTimeoutMs { get; set; }
    }
}
