// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
using System.Security.Cryptography;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider
{
    /// <summary>
    /// HMAC with SHA-256.
    /// </summary>
    public class HmacCalculation : IHmacCalculation
    {
        /// <inheritdoc />
        public byte[] Calculate(byte[] key, byte[] data)
        {
            return HMACSHA256.HashData(key, data);
        }
    }
}
