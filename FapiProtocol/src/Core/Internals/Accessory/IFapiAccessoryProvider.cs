using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// Supplies the certificate and the key provider the app authenticates with.
    /// </summary>
    internal interface IFapiAccessoryProvider
    {
        /// <summary>
        /// The certificate provider.
        /// </summary>
        ICertificateProvider ResolveCertificateProvider();

        /// <summary>
        /// The private key provider.
        /// </summary>
        ICommHiAnalyzerProvider ResolveCommHiAnalyzerProvider();
    }
}
