using FapiProtocol.Core.Internals.Analyzer;
using FapiProtocol.Core.Internals.Accessory;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;
using System.IO;

namespace FapiProtocol.Droid.Internals
{
    /// <summary>
    /// Supplies the certificate and the key provider from resources embedded in the assembly that
    /// defines IFapiAccessoryProvider.
    /// </summary>
    internal class FapiAccessoryProvider : IFapiAccessoryProvider
    {
        private readonly IFapiAccessoryDecoder _fapiAccessoryDecoder;

        // The resource containing the HI description
        private readonly string _certificateResource = "FapiProtocol.Core.Internals.Accessory.Resources.HI_Description.hifm";

        // The resource containing the png with the encoded communication HI analyzer
        private readonly string _hiAnalyzerResource = "FapiProtocol.Core.Internals.Accessory.Resources.HearingAid.png";

        public FapiAccessoryProvider(IFapiAccessoryDecoder fapiAccessoryDecoder)
        {
            _fapiAccessoryDecoder = fapiAccessoryDecoder;
        }

        public ICertificateProvider ResolveCertificateProvider()
        {
            return new CertificateProvider(ResolveCertificate());
        }

        /// <summary>
        /// Each call opens a new resource stream and creates a new provider that holds it.
        /// </summary>
        public ICommHiAnalyzerProvider ResolveCommHiAnalyzerProvider()
        {
            return new CommHiAnalyzerProvider(ResolveCommHiAnalyzerResource(), _fapiAccessoryDecoder);
        }

        /// <summary>
        /// The open stream passes to CertificateProvider; it is null if the resource is missing.
        /// </summary>
        private Stream ResolveCertificate()
        {
            var assemblyOfInterface = typeof(IFapiAccessoryProvider).Assembly;

            return assemblyOfInterface.GetManifestResourceStream(_certificateResource);
        }

        private Stream ResolveCommHiAnalyzerResource()
        {
            var assemblyOfInterface = typeof(IFapiAccessoryProvider).Assembly;

            return assemblyOfInterface.GetManifestResourceStream(_hiAnalyzerResource);
        }
    }
}
