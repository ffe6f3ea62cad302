using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.BleHearingAidAccess.Tests.App;

/// <summary>
/// A hearing instrument's programming service that never opens: starting it waits until it is cancelled.
/// </summary>
internal sealed class UnopeningProgrammingService : ITaltalinProgrammingServiceExtension
{
    public async Task<StartResult> StartAsync(Side side, CancellationToken cancellationToken, bool force)
    {
        await Task.Delay(Timeout.Infinite, cancellationToken);
        return null;
    }

    public Task<OpenResult> StopAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(OpenResult.Success);

    public Task<TaltalinProgrammingResponse> WriteAsync(Side side, TaltalinProgrammingRequest request, CancellationToken cancellationToken) =>
        throw new NotSupportedException();
}
