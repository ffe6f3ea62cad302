using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// What a connection needs to authenticate and sign its requests.
    /// </summary>
    internal class FapiServiceInitializationArgs
    {
        /// <summary>
        /// The certificate the app authenticates with.
        /// </summary>
        public ICertificateProvider CertificateProvider { get; set; }

        /// <summary>
        /// The private key the app signs with.
        /// </summary>
        public ICommHiAnalyzerProvider CommHiAnalyzerProvider { get; set; }

        /// <summary>
        /// Signs the authentication request.
        /// </summary>
        public IEcdsaCalculation EcdsaCalculation { get; set; }

        /// <summary>
        /// Agrees on the session key.
        /// </summary>
        public IDiffieHellmanCalculation DiffieHellmanCalculation { get; set; }

        /// <summary>
        /// Signs every request with the session key.
        /// </summary>
        public IHmacCalculation HmacCalculation { get; set; }
    }
}
