// Stand-in: the device's FAPI protocol functions are not in the repository; this function code and answer layout only let the client run against a stand-in device.
using System.Buffers.Binary;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Models;

namespace FapiProtocol.Core.Internals.Functions
{
    /// <summary>
    /// Asks for the id and version of a range of the device's services.
    /// </summary>
    internal class ServiceDiscoveryFunction
    {
        private const byte FunctionCode = 0x03;
        private const int EntryLength = 4;
        private readonly byte _firstService;
        private readonly byte _lastService;

        /// <summary>
        /// Asks for the services from the first to the last index, both included.
        /// </summary>
        public ServiceDiscoveryFunction(byte firstService, byte lastService)
        {
            _firstService = firstService;
            _lastService = lastService;
        }

        /// <summary>
        /// Length of the device's answer: one entry per service asked for.
        /// </summary>
        public int ResponseLength => (_lastService - _firstService + 1) * EntryLength;

        /// <summary>
        /// The request: the function code, then the first and the last index.
        /// </summary>
        public byte[] ToBytes()
        {
            return new[] { FunctionCode, _firstService, _lastService };
        }

        /// <summary>
        /// The services in the answer; each entry is the id (two bytes, little-endian), the major and the minor version.
        /// </summary>
        public IEnumerable<IFapiContract> GetContractVersions(byte[] response)
        {
            var contracts = new List<IFapiContract>();
            for (var offset = 0; offset + EntryLength <= response.Length; offset += EntryLength)
            {
                var id = BinaryPrimitives.ReadUInt16LittleEndian(response.AsSpan(offset));
                contracts.Add(new FapiContract(id, response[offset + 2], response[offset + 3]));
            }

            return contracts;
        }
    }
}
