/*
 * Simulates data logging by returning each side's unique patient identifier from the data logging
 * repository.
 */
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.DataCollection.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeDataLoggingExtension : IDataLoggerExtension
    {
        private readonly IDataLoggingRepository _repository;

        public FakeDataLoggingExtension(IDataLoggingRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Whatever string the repository holds for the side, including null, is returned
        /// unchanged.
        /// </summary>
        public async Task<string> GetUniquePatientId(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetUniquePatientId(side);
        }
    }
}
