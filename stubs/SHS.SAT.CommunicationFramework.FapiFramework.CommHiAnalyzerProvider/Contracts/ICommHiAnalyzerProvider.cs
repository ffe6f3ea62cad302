// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts
{
    /// <summary>
    /// Supplies the private key the app signs its FAPI authentication with.
    /// </summary>
    public interface ICommHiAnalyzerProvider
    {
        /// <summary>
        /// The private key, DER-encoded (PKCS#8).
        /// </summary>
        byte[] GetCommHiAnalyzer();
    }
}
