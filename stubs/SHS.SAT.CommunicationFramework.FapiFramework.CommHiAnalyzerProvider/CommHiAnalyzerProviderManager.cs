// Stand-in for the hearing-aid maker's SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider (not served by any registry).
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider
{
    /// <summary>
    /// Manages the key providers.
    /// </summary>
    public class CommHiAnalyzerProviderManager : ICommHiAnalyzerProviderManager
    {
    }
}
