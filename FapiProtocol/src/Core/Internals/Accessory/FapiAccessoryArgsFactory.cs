using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// Gathers the certificate and key provider from the accessory provider, and the calculations.
    /// </summary>
    internal class FapiAccessoryArgsFactory : IFapiAccessoryArgsFactory
    {
        private readonly IFapiAccessoryProvider _fapiAccessoryProvider;
        private readonly IEcdsaCalculation _ecdsaCalculation;
        private readonly IDiffieHellmanCalculation _diffieHellmanCalculation;
        private readonly IHmacCalculation _hmacCalculation;

        public FapiAccessoryArgsFactory(
            IFapiAccessoryProvider fapiAccessoryProvider,
            IEcdsaCalculation ecdsaCalculation,
            IDiffieHellmanCalculation diffieHellmanCalculation,
            IHmacCalculation hmacCalculation)
        {
            _fapiAccessoryProvider = fapiAccessoryProvider;
            _ecdsaCalculation = ecdsaCalculation;
            _diffieHellmanCalculation = diffieHellmanCalculation;
            _hmacCalculation = hmacCalculation;
        }

        public FapiServiceInitializationArgs CreateFapiAccessoryInitializationArgs()
        {
            return new FapiServiceInitializationArgs
            {
                CertificateProvider = _fapiAccessoryProvider.ResolveCertificateProvider(),
                CommHiAnalyzerProvider = _fapiAccessoryProvider.ResolveCommHiAnalyzerProvider(),
                EcdsaCalculation = _ecdsaCalculation,
                DiffieHellmanCalculation = _diffieHellmanCalculation,
                HmacCalculation = _hmacCalculation
            };
        }
    }
}
