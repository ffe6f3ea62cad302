using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services;

/// <summary>
/// Reads the data logging of the readout side of the current Bluetooth hearing system.
/// </summary>
public class FitDataReadout : IFitDataReadout
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;

    public FitDataReadout(IBleHearingSystemProvider bleHearingSystemProvider)
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
    }

    private IHearingSystem HearingSystem => _bleHearingSystemProvider.BleHearingSystem;

    public async Task<bool> AreHearingAidsConnected()
    {
        if (HearingSystem == null)
        {
            return false;
        }

        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return HearingSystem.DeviceState().GetConnectionStatus(side) == ConnectionStatus.Connected;
    }

    public async Task<FitPacketDto> ReadFitPacket(uint offset, CancellationToken cancellationToken = default)
    {
        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return await HearingSystem.Wellbeing().GetFitPacketAsync(side, offset, cancellationToken);
    }

    public async Task<uint> ReadOperationTimer(CancellationToken cancellationToken = default)
    {
        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return await HearingSystem.Wellbeing().GetOperationTimeCounterAsync(side, cancellationToken);
    }

    public async Task<uint> ReadLatestFitMinute(CancellationToken cancellationToken = default)
    {
        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return await HearingSystem.Wellbeing().GetLatestFitMinuteAsync(side, cancellationToken);
    }

    public async Task<DataLoggingWellbeingDto> ReadLongTermActivity(CancellationToken cancellationToken = default)
    {
        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return await HearingSystem.Wellbeing().GetSnapshotMobilityClassesAsync(side, cancellationToken);
    }

    public async Task<string> ReadCurrentSerialNumber()
    {
        var side = await HearingSystem.Wellbeing().GetReadoutSide();
        return HearingSystem.DiscoveryInformation().GetSerialNumber(side);
    }
}
