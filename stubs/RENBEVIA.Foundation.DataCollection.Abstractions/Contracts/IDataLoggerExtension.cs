// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.DataCollection.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.DataCollection.Abstractions.Contracts
{
    /// <summary>
    /// Data logger of the hearing instruments.
    /// </summary>
    public interface IDataLoggerExtension : IExtension
    {
        /// <summary>
        /// Patient id stored in one side.
        /// </summary>
        Task<string> GetUniquePatientId(Side side, CancellationToken cancellationToken);
    }
}
