using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Utilities;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Current program of a fake hearing system, read from its stored rows.
    /// </summary>
    internal class FakeProgramExtension : Extension<ProgramId>, IProgramExtension
    {
        private readonly IProgramRepository _repository;

        public FakeProgramExtension(IProgramRepository repository) : base(repository)
        {
            _repository = repository;
        }

        public async Task<bool> WriteAsync(ProgramId programId, CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            if (receiverSide.HasLeft()) await _repository.UpdateAsync(Side.Left, programId);

            if (receiverSide.HasRight()) await _repository.UpdateAsync(Side.Right, programId);

            return true;
        }

        public async ValueTask<int> GetNumberOfProgramsAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetNumberOfProgramsAsync(side);
        }

        public async ValueTask<bool> HasProgramAsync(Side side, ProgramId programId, CancellationToken cancellationToken)
        {
            return await _repository.HasProgramAsync(side, programId);
        }
    }
}
