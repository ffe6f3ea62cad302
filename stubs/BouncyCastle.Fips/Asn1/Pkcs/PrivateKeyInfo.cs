// Stand-in for the Bouncy Castle C# .NET FIPS library (not served by any registry).
namespace Org.BouncyCastle.Asn1.Pkcs
{
    /// <summary>
    /// A private key in PKCS#8 form.
    /// </summary>
    public class PrivateKeyInfo
    {
        private readonly byte[] _encoded;

        /// <summary>
        /// Wraps the DER encoding of the key.
        /// </summary>
        public PrivateKeyInfo(byte[] encoded)
        {
            _encoded = encoded;
        }

        /// <summary>
        /// The DER encoding.
        /// </summary>
        public byte[] GetEncoded()
        {
            return _encoded.ToArray();
        }
    }
}
