using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Programming service of a fake hearing system: it opens and stops at once and answers every
    /// frame with as many zero bytes as the request expects.
    /// </summary>
    internal class FakeTaltalinProgrammingServiceExtension : ITaltalinProgrammingServiceExtension
    {
        public Task<StartResult> StartAsync(Side side, CancellationToken cancellationToken, bool force)
        {
            return Task.FromResult(new StartResult(OpenResult.Success));
        }

        public Task<OpenResult> StopAsync(Side side, CancellationToken cancellationToken)
        {
            return Task.FromResult(OpenResult.Success);
        }

        public Task<TaltalinProgrammingResponse> WriteAsync(Side side, TaltalinProgrammingRequest request, CancellationToken cancellationToken)
        {
            return Task.FromResult(new TaltalinProgrammingResponse(new byte[request.ExpectedAnswerLength]));
        }
    }
}
