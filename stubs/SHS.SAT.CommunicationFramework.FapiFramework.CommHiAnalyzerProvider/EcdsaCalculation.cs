// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
using System.Security.Cryptography;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider
{
    /// <summary>
    /// ECDSA with SHA-256; the signature is r then s.
    /// </summary>
    public class EcdsaCalculation : IEcdsaCalculation
    {
        /// <inheritdoc />
        public byte[] Sign(byte[] privateKey, byte[] data)
        {
            using var key = ECDsa.Create();
            key.ImportPkcs8PrivateKey(privateKey, out _);
            return key.SignData(data, HashAlgorithmName.SHA256);
        }
    }
}
