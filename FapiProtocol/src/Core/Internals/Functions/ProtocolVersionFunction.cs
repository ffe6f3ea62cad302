// Stand-in: the device's FAPI protocol functions are not in the repository; this function code and byte order only let the client run against a stand-in device. The 4-byte answer is the one the client reads.
using System.Buffers.Binary;

namespace FapiProtocol.Core.Internals.Functions
{
    /// <summary>
    /// Asks for the device's FAPI protocol version.
    /// </summary>
    internal class ProtocolVersionFunction
    {
        private const byte FunctionCode = 0x01;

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
        /// The version in the answer, little-endian.
        /// </summary>
        public uint ResolveProtocolVersion(byte[] response)
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(response);
        }
    }
}
