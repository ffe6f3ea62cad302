using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Functions
{
    /// <summary>
    /// The FAPI protocol functions the client sends before and around programming requests.
    /// </summary>
    internal static class ProtocolFunction
    {
        /// <summary>
        /// Asks for the device's FAPI protocol version.
        /// </summary>
        public static ProtocolVersionFunction ProtocolVersion()
        {
            return new ProtocolVersionFunction();
        }

        /// <summary>
        /// Asks how many services the device offers.
        /// </summary>
        public static ServiceCountFunction ServiceCountRequest()
        {
            return new ServiceCountFunction();
        }

        /// <summary>
        /// Asks for the id and version of the services from the first to the last index.
        /// </summary>
        public static ServiceDiscoveryFunction ServiceDiscovers(byte firstService, byte lastService)
        {
            return new ServiceDiscoveryFunction(firstService, lastService);
        }

        /// <summary>
        /// Authenticates the app to the device and agrees on the session key.
        /// </summary>
        public static AuthenticationFunction Authentication(
            ICertificateProvider certificateProvider,
            ICommHiAnalyzerProvider commHiAnalyzerProvider,
            IEcdsaCalculation ecdsaCalculation,
            IDiffieHellmanCalculation diffieHellmanCalculation)
        {
            return new AuthenticationFunction(certificateProvider, commHiAnalyzerProvider, ecdsaCalculation, diffieHellmanCalculation);
        }
    }
}
