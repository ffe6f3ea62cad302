// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
using System.Security.Cryptography;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider
{
    /// <summary>
    /// Elliptic-curve Diffie-Hellman on NIST P-256.
    /// </summary>
    public class DiffieHellmanCalculation : IDiffieHellmanCalculation
    {
        /// <inheritdoc />
        public (byte[] PrivateKey, byte[] PublicKey) CreateKeyPair()
        {
            using var key = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256);
            var point = key.ExportParameters(false).Q;
            return (key.ExportPkcs8PrivateKey(), point.X.Concat(point.Y).ToArray());
        }

        /// <inheritdoc />
        public byte[] CalculateSharedSecret(byte[] privateKey, byte[] otherPublicKey)
        {
            using var ownKey = ECDiffieHellman.Create();
            ownKey.ImportPkcs8PrivateKey(privateKey, out _);
            var coordinateLength = otherPublicKey.Length / 2;
            using var otherKey = ECDiffieHellman.Create(new ECParameters
            {
                Curve = ECCurve.NamedCurves.nistP256,
                Q = new ECPoint { X = otherPublicKey[..coordinateLength], Y = otherPublicKey[coordinateLength..] }
            });
            return ownKey.DeriveRawSecretAgreement(otherKey.PublicKey);
        }
    }
}
