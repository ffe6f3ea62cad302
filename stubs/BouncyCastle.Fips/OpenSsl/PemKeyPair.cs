// Stand-in for the Bouncy Castle C# .NET FIPS library (not served by any registry).
using Org.BouncyCastle.Asn1.Pkcs;

namespace Org.BouncyCastle.OpenSsl
{
    /// <summary>
    /// A key pair read from a PEM block.
    /// </summary>
    public class PemKeyPair
    {
        /// <summary>
        /// Holds the private key, which carries its public key.
        /// </summary>
        public PemKeyPair(PrivateKeyInfo privateKeyInfo)
        {
            PrivateKeyInfo = privateKeyInfo;
        }

        /// <summary>
        /// The private key in PKCS#8 form.
        /// </summary>
        public PrivateKeyInfo PrivateKeyInfo { get; }
    }
}
