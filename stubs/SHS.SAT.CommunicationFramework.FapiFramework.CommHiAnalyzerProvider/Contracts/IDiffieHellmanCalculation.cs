// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts
{
    /// <summary>
    /// Elliptic-curve Diffie-Hellman key agreement.
    /// </summary>
    public interface IDiffieHellmanCalculation
    {
        /// <summary>
        /// A new key pair: the private key DER-encoded (PKCS#8), the public key as the point's X then Y.
        /// </summary>
        (byte[] PrivateKey, byte[] PublicKey) CreateKeyPair();

        /// <summary>
        /// The secret shared by the own private key and the other side's public key (X then Y).
        /// </summary>
        byte[] CalculateSharedSecret(byte[] privateKey, byte[] otherPublicKey);
    }
}
