// Stand-in: the device's FAPI protocol functions are not in the repository; this function code and answer layout only let the client run against a stand-in device. The 4-byte answer is the one the client reads.
namespace FapiProtocol.Core.Internals.Functions
{
    /// <summary>
    /// Asks how many services the device offers.
    /// </summary>
    internal class ServiceCountFunction
    {
        private const byte FunctionCode = 0x02;

        /// <summary>
        /// Length of the device's answer.
        /// </summary>
        public int ResponseLength => 4;

        /// <summary>
        /// The request: the function code.
        /// </summary>
        public byte[] ToBytes()
        {
            return new[] { FunctionCode };
        }

        /// <summary>
        /// The count in the answer: its first byte.
        /// </summary>
        public byte ResolveServiceCount(byte[] response)
        {
            return response[0];
        }
    }
}
