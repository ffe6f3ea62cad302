// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts
{
    /// <summary>
    /// Keyed message authentication codes.
    /// </summary>
    public interface IHmacCalculation
    {
        /// <summary>
        /// The HMAC of the data under the key.
        /// </summary>
        byte[] Calculate(byte[] key, byte[] data);
    }
}
