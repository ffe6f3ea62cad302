// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts
{
    /// <summary>
    /// Supplies the certificate the app shows the hearing instrument when it authenticates.
    /// </summary>
    public interface ICertificateProvider
    {
        /// <summary>
        /// The certificate's bytes.
        /// </summary>
        byte[] GetCertificate();
    }
}
