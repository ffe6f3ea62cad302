using FapiProtocol.Core;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Droid.Internals;
using System.Numerics;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace FapiProtocol.Droid
{
    /// <summary>
    /// Entry point for Android. It registers the platform-specific services first and then the
    /// shared core services.
    /// </summary>
    public static class FapiProtocol
    {
        public static void Init(IBasicServiceCollection serviceCollection)
        {
            RegisterProtocolClasses(serviceCollection);
        }

        /// <summary>
        /// Every registration is a singleton, so each interface resolves to one shared instance.
        /// Core classes are added last, through FapiProtocolBase.
        /// </summary>
        private static void RegisterProtocolClasses(IBasicServiceCollection serviceCollection)
        {
            serviceCollection.RegisterSingleton<IFapiAccessoryProvider, FapiAccessoryProvider>();
            serviceCollection.RegisterSingleton<ICommHiAnalyzerProvider, CommHiAnalyzerProvider>();
            serviceCollection.RegisterSingleton<IFapiAccessoryDecoder, CommHiAnalyzer>();
            serviceCollection.RegisterSingleton<IEcdsaCalculation, EcdsaCalculation>();
            serviceCollection.RegisterSingleton<IDiffieHellmanCalculation, DiffieHellmanCalculation>();
            serviceCollection.RegisterSingleton<ICommHiAnalyzerProviderManager, CommHiAnalyzerProviderManager>();
            serviceCollection.RegisterSingleton<IHmacCalculation, HmacCalculation>();

            FapiProtocolBase.RegisterCoreClasses(serviceCollection);
        }
    }
}
