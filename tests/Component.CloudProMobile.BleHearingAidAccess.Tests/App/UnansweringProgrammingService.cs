using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.BleHearingAidAccess.Tests.App;

/// <summary>
/// A hearing instrument's programming service that opens but never answers a frame.
/// </summary>
internal sealed class UnansweringProgrammingService : ITaltalinProgrammingServiceExtension
{
    public Task<StartResult> StartAsync(Side side, CancellationToken cancellationToken, bool force) => Task.FromResult(new StartResult(OpenResult.Success));

    public Task<OpenResult> StopAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(OpenResult.Success);

    public async Task<TaltalinProgrammingResponse> WriteAsync(Side side, TaltalinProgrammingRequest request, CancellationToken cancellationToken)
    {
        await Task.Delay(Timeout.Infinite, cancellationToken);
        return null;
    }
}
