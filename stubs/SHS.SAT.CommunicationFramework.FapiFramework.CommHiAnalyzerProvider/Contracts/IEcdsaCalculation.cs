// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts
{
    /// <summary>
    /// ECDSA signatures.
    /// </summary>
    public interface IEcdsaCalculation
    {
        /// <summary>
        /// Signs the data with the DER-encoded (PKCS#8) private key.
        /// </summary>
        byte[] Sign(byte[] privateKey, byte[] data);
    }
}
