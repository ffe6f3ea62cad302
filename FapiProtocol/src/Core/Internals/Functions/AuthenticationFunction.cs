// Stand-in: the device's authentication exchange is not in the repository; this request and answer layout only let the client run against a stand-in device. The signing and the key agreement are real.
using FapiProtocol.Core.Exceptions;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Functions
{
    /// <summary>
    /// Authenticates the app to the device and agrees on the session key: the app sends its certificate and a fresh
    /// Diffie-Hellman public key signed with its private key; the device answers with its own public key.
    /// </summary>
    internal class AuthenticationFunction
    {
        private const byte FunctionCode = 0x04;
        private readonly ICertificateProvider _certificateProvider;
        private readonly ICommHiAnalyzerProvider _commHiAnalyzerProvider;
        private readonly IEcdsaCalculation _ecdsaCalculation;
        private readonly IDiffieHellmanCalculation _diffieHellmanCalculation;
        private byte[] _ownPrivateKey;

        /// <summary>
        /// An exchange with the app's certificate and private key.
        /// </summary>
        public AuthenticationFunction(
            ICertificateProvider certificateProvider,
            ICommHiAnalyzerProvider commHiAnalyzerProvider,
            IEcdsaCalculation ecdsaCalculation,
            IDiffieHellmanCalculation diffieHellmanCalculation)
        {
            _certificateProvider = certificateProvider;
            _commHiAnalyzerProvider = commHiAnalyzerProvider;
            _ecdsaCalculation = ecdsaCalculation;
            _diffieHellmanCalculation = diffieHellmanCalculation;
        }

        /// <summary>
        /// Length of the device's answer: its public key, X then Y.
        /// </summary>
        public int ResponseLength => 64;

        /// <summary>
        /// The request: the function code, the certificate, a new public key and its signature.
        /// </summary>
        public IEnumerable<byte> ToBytes()
        {
            var certificate = _certificateProvider.GetCertificate();
            var (privateKey, publicKey) = _diffieHellmanCalculation.CreateKeyPair();
            var signature = _ecdsaCalculation.Sign(_commHiAnalyzerProvider.GetCommHiAnalyzer(), publicKey);
            _ownPrivateKey = privateKey;

            return new[] { FunctionCode }.Concat(certificate).Concat(publicKey).Concat(signature).ToArray();
        }

        /// <summary>
        /// The session key shared with the device, from the public key in its answer.
        /// </summary>
        public byte[] GetSharedSessionKey(byte[] response)
        {
            if (response.Length != ResponseLength)
            {
                throw new FapiAuthenticationResponseInvalidException(
                    $"The authentication response has {response.Length} bytes; {ResponseLength} were expected.");
            }

            return _diffieHellmanCalculation.CalculateSharedSecret(_ownPrivateKey, response);
        }
    }
}
