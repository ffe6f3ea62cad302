// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A data item with the bytes sent and the bytes answered.
    /// </summary>
    public class FapiRequestData : FapiData
    {
        public FapiRequestData()
        {
        }

        public FapiRequestData(FapiId id, FapiValue value, byte[] requestStream, byte[] answerStream)
        {
            Id = id;
            Value = value;
            RequestStream = requestStream;
            AnswerStream = answerStream;
        }

        /// <summary>
        /// The address of the item.
        /// </summary>
        public FapiId Id { get; set; }

        /// <summary>
        /// The value written.
        /// </summary>
        public FapiValue Value { get; set; }

        /// <summary>
        /// Bytes sent to the device.
        /// </summary>
        public byte[] RequestStream { get; set; } = Array.Empty<byte>();

        /// <summary>
        /// Bytes answered by the device; its length is the expected answer length.
        /// </summary>
        public byte[] AnswerStream { get; set; } = Array.Empty<byte>();
    }
}
