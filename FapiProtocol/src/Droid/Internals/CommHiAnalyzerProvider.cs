using System;
using System.IO;
using Org.BouncyCastle.OpenSsl;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;
using FapiProtocol.Core.Internals.Accessory;

namespace FapiProtocol.Droid.Internals
{
    /// <summary>
    /// Turns the message decoded from the image into a DER-encoded private key.
    /// </summary>
    internal class CommHiAnalyzerProvider : ICommHiAnalyzerProvider
    {
        private readonly IFapiAccessoryDecoder _fapiAccessoryDecoder;
        /// <summary>
        /// The same stream is kept and reused on every call, and the decoder resets its position
        /// each time.
        /// </summary>
        private readonly Stream _stream;

        public CommHiAnalyzerProvider(Stream stream, IFapiAccessoryDecoder fapiAccessoryDecoder)
        {
            _stream = stream;
            _fapiAccessoryDecoder = fapiAccessoryDecoder;
        }

        public byte[] GetCommHiAnalyzer()
        {
            var analyzerString = GetAnalyzeString(_stream);

            using var sr = new StringReader(analyzerString);
            var kp = GetKeyPair(sr);

            // If the PEM object is not a key pair, or it has no private key info, the result is an
            // empty array.
            return kp?.PrivateKeyInfo?.GetEncoded() ?? Array.Empty<byte>();
        }

        private static PemKeyPair GetKeyPair(TextReader textReader)
        {
            var pr = new OpenSslPemReader(textReader);

            return pr.ReadObject() as PemKeyPair;
        }

        private string GetAnalyzeString(Stream stream)
        {
            var retrieveMessage = _fapiAccessoryDecoder.RetrieveMessage(stream);

            return System.Text.Encoding.UTF8.GetString(retrieveMessage);
        }
    }
}
