// Stand-in for the Bouncy Castle C# .NET FIPS library (not served by any registry).
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.Pkcs;

namespace Org.BouncyCastle.OpenSsl
{
    /// <summary>
    /// Reads the objects of OpenSSL PEM text one after the other.
    /// </summary>
    public class OpenSslPemReader
    {
        private readonly TextReader _textReader;
        private string _remainingText;

        /// <summary>
        /// A reader on the PEM text.
        /// </summary>
        public OpenSslPemReader(TextReader textReader)
        {
            _textReader = textReader;
        }

        /// <summary>
        /// The next object: an EC or RSA private key block gives a <see cref="PemKeyPair"/>; null when no
        /// block is left or the block holds another kind of object.
        /// </summary>
        public object ReadObject()
        {
            _remainingText ??= _textReader.ReadToEnd();
            if (!PemEncoding.TryFind(_remainingText, out var fields))
            {
                _remainingText = string.Empty;
                return null;
            }

            var label = _remainingText[fields.Label];
            var data = Convert.FromBase64String(_remainingText[fields.Base64Data]);
            _remainingText = _remainingText[fields.Location.End..];

            switch (label)
            {
                case "EC PRIVATE KEY":
                {
                    using var key = ECDsa.Create();
                    key.ImportECPrivateKey(data, out _);
                    return new PemKeyPair(new PrivateKeyInfo(key.ExportPkcs8PrivateKey()));
                }
                case "RSA PRIVATE KEY":
                {
                    using var key = RSA.Create();
                    key.ImportRSAPrivateKey(data, out _);
                    return new PemKeyPair(new PrivateKeyInfo(key.ExportPkcs8PrivateKey()));
                }
                default:
                    return null;
            }
        }
    }
}
